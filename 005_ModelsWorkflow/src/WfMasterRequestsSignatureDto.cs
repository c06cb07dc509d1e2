/*
 * One signing step on a master request: the signer, step and turn, approval value, date and
 * comment, any attached files, and optional changed detail values. It also carries helpdesk-only
 * members and a back link to the master request.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class WfMasterRequestsSignatureDto
    {
        public SecurityUserDto UserCodeNavigation { get; set; }
        /// <summary>
        /// WfRequestStatusDto stores its id as a byte while RequestStatusId here is an int, so
        /// moving the value into that class needs a cast.
        /// </summary>
        public WfRequestStatusDto WfRequestStatus { get; set; }
        public string UserName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public string EmployeeName { get; set; }
        public string ApprovalName { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int BranchId { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public bool IsRecommandOnly { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// Together with WfMasterRequestDto.WfMasterRequestsSignatures, this forms a reference
        /// cycle when both are filled.
        /// </summary>
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public List<WfMasterRequestsSignatureFilesDto> MasterRequestsSignatureFiles { get; set; }
        public UpdateRequestExtraProperty UpdateRequestExtraProperty { get; set; }

        #region Helpdesk
        public bool IsAskToCreateWorkItem { get; set; }
        public bool IsAskToReopenWorkItem { get; set; }
        public bool HasAzureDevOpsWorkItemId { get; set; }
        public int? HelpdeskStatusCode { get; set; }
        public string HelpdeskStatusName { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public string HelpdeskTypeName { get; set; }
        public string HelpdeskAppModuleName { get; set; }
        #endregion
    }
}
