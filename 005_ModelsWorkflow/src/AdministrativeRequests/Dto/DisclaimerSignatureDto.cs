/*
 * Describes one signer's step on a disclaimer request, combining the stored signature columns with
 * display names, position and image path, and nested user and status objects. The other signature
 * classes here name the request with their own typed key; this one uses RequestCode with
 * RequestTypeId.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class DisclaimerSignatureDto
    {
        public SecurityUserDto SecurityUserNavigation { get; set; }
        public WfRequestStatusDto WFRequestStatusNavigation { get; set; }
        public string UserName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public string EmployeeName { get; set; }
        public string ApprovalName { get; set; }
        public int DisclaimerRequestSignatureCode { get; set; }
        /// <summary>
        /// RequestCode and RequestTypeId are set together, because RequestCode alone does not name
        /// the kind of request.
        /// </summary>
        public int RequestCode { get; set; }
        public int RequestTypeId { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// A byte, so values from 0 to 255 fit.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
    }
}
