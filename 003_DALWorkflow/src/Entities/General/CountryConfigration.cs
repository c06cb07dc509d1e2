/*
 * Groups named configuration values under a country code. Each CountryConfigrationDetail holds one
 * key and value pair.
 */
using SharedKernel.Global.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("CountryConfigration")]
    public class CountryConfigration
    {
        /// <summary>
        /// No [Key] attribute is present, so the key is picked by the type-name-plus-Id naming
        /// convention.
        /// </summary>
        public int CountryConfigrationId { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public CreateModify Audit { get; set; }
        public virtual ICollection<CountryConfigrationDetail> CountryConfigrationDetails { get; set; } = new HashSet<CountryConfigrationDetail>();
    }
}
