/*
 * Registers a mobile device id against a security user code, with the date the record was created.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class MobileDeviceModel
    {
        public int MobileDeviceCode { get; set; }
        public string DeviceId { get; set; }
        public int SecurityUserCode { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
