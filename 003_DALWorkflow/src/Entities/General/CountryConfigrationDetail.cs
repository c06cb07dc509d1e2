/*
 * Stores one configuration key and value as text, linked to its country configuration by
 * CountryConfigrationId, which matches that class's key name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("CountryConfigrationDetail")]
    public class CountryConfigrationDetail
    {
        public int CountryConfigrationDetailId { get; set; }
        public int CountryConfigrationId { get; set; }
        public string ConfigrationKey { get; set; }
        public string ConfigrationValue { get; set; }
    }
}
