/*
 * Lookup entity for client countries, holding a country code, English and Arabic names, and shared
 * CreateModify audit data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("ClientCountry")]
    public class ClientCountry
    {
        /// <summary>
        /// The integer key is separate from CountryCode, the text code.
        /// </summary>
        [Key]
        public int ClientCountryCode { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public SharedKernel.Global.Entities.CreateModify Audit { get; set; }
    }
}
