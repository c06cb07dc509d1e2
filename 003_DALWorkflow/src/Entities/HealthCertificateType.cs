/*
 * Lookup row for a health certificate type. Only its key is mapped here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("HealthCertificateType")]
    public class HealthCertificateType
    {
        [Key]
        public int HealthCertificateTypeCode { get; set; }
    }
}
