/*
 * Lookup entity for bonus types in WF_BonusType, with English and Arabic names, an active flag and
 * a flag for whether the type relates to appraisals. It also lists the bonus requests that use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    [Table("WF_BonusType")]
    public class BonusType
    {
        [Key]
        public int BonusTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Starts empty. Requests join here through BonusesRequest.BonusTypeCode.
        /// </summary>
        public virtual ICollection<FinancialRequests.BonusesRequest> BonusesRequestNavigation { get; set; } = new HashSet<FinancialRequests.BonusesRequest>();
        public bool IsRelatedToAppraisal { get; set; }
    }
}
