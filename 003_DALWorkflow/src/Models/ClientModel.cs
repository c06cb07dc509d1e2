/*
 * Holds a client's code and name, plus a WhatsApp service setting stored as a string rather than a
 * bool.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class ClientModel
    {
        public int ClientCode { get; set; }
        public string Name { get; set; }
        public string HasWhatsAppService { get; set; }
    }
}
