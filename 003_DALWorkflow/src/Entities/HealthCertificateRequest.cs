/*
 * Holds the card data of a health certificate request, with the same card columns as HealthCard
 * plus a certificate type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// The details of a health certificate request: the card data.
    /// </summary>
    [Table("WF_HealthCertificateRequest")]
    public class HealthCertificateRequest
    {
        /// <summary>
        /// The key is also the foreign key to WfMasterRequest, so each master request has at most
        /// one certificate row, sharing its code.
        /// </summary>
        [Key]
        public int MasterRequestCode { get; set; }
        public int HealthCertificateTypeCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
