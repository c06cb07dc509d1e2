/*
 * Describes one signer's step on a resignation request. Alongside the usual signature columns,
 * display text and nested user and status objects, it carries three bool requirements chosen at
 * this step and a list of attached signature files.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class ResignationRequestSignatureDto
    {
        public SecurityUserDto SecurityUserNavigation { get; set; }
        public WfRequestStatusDto WFRequestStatusNavigation { get; set; }
        public string UserName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public string EmployeeName { get; set; }
        public string ApprovalName { get; set; }
        /// <summary>
        /// Nullable, so a signature can exist before it has an id.
        /// </summary>
        public int? ResignationRequestSignatureCode { get; set; }
        public int ResignationRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        /// <summary>
        /// Nullable, so an unsigned step has no date.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// The three requirement flags default to false when unset.
        /// </summary>
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public bool VisaRequired { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until assigned; check for null before iterating.
        /// </summary>
        public List<RequestSignaturesFileDto> RequestSignaturesFiles { get; set; }
    }
}
