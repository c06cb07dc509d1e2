using System;

namespace Models.Workflow.PurchasesRequests.Dto
{
    /// <summary>
    /// A purchases request to add or edit: the master request with its purchases request
    /// (PurchasesRequestNavigations) and the audit of the save.
    /// </summary>
    public class WfPurchasesRequestSaveDto : WfMasterRequestDto
    {
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// Takes the insert audit; withModification also takes the modification audit.
        /// </summary>
        public void SetAuditProperties(CreateModifyDto audit, bool withModification)
        {
            CreatedBy = audit.CreatedBy.GetValueOrDefault();
            CreationDate = audit.CreationDate.GetValueOrDefault();
            if (withModification)
            {
                SetEditAuditProperties(audit);
            }
        }

        public void SetEditAuditProperties(CreateModifyDto audit)
        {
            ModifiedBy = audit.ModifiedBy;
            ModificationDate = audit.ModificationDate;
        }
    }
}
