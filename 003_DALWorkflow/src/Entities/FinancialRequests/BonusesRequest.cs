/*
 * Entity for a bonus request's details, keyed by the code of its WfMasterRequest. That gives at
 * most one row per master request, with an optional bonus type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.FinancialRequests
{
    public class BonusesRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        /// <summary>
        /// Nullable, so a request may have no bonus type and BonusTypeCodeNavigation is then null.
        /// </summary>
        public int? BonusTypeCode { get; set; }
        public virtual BasicData.BonusType BonusTypeCodeNavigation { get; set; }
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
