/*
 * Configures each request type in WF_RequestType: names, email sender settings and notification
 * switches, submission limits relative to the request date, hints and terms files, signature
 * comment rules, and closing dates and flags. A request type can belong to a WFRequestTypeGroup
 * through RequestTypeGroupCode and owns a list of WFRequestTypeSubContractGroup links. WfTrack and
 * WFSendEmailSetup hold RequestTypeId as a plain int.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_RequestType")]
    public class WfRequestType
    {
        [Key]
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string SenderHostName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderPassword { get; set; }
        public string SenderUserName { get; set; }
        public string SenderName { get; set; }
        public int SenderPort { get; set; }
        public bool IsEnableSSL { get; set; }
        public bool SendEmailNotification { get; set; }
        /// <summary>
        /// SubmitAfterRequestDate and SubmitBeforRequestDate are nullable, so code that reads them
        /// must handle null.
        /// </summary>
        public int? SubmitAfterRequestDate { get; set; }
        public int? SubmitBeforRequestDate { get; set; }
        public bool IsUsed { get; set; }
        public int? RequsetPrint { get; set; }
        public bool IsMobile { get; set; }
        public bool CanDelegation { get; set; }
        /// <summary>
        /// DisplayUserName is a byte rather than a bool, so it can hold more than two settings.
        /// </summary>
        public byte DisplayUserName { get; set; }
        public bool IsArchive { get; set; }
        public bool IsEditable { get; set; }
        public bool WorkedByDefaultContract { get; set; }
        public bool WorkedByAssignmentContract { get; set; }
        public bool SendNotifToEmployee { get; set; }
        public string Hint { get; set; }
        public string HintEn { get; set; }
        public string TermsAndConditionsFileNameAr { get; set; }
        public string TermsAndConditionsFileNameEn { get; set; }
        public bool IsMasterRequest { get; set; }
        public int CategoryCode { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool AsyncWhatsAppMessage { get; set; }
        public string NotifSignCountAction { get; set; }
        public string NotifSignCountController { get; set; }
        public string NotifSignCountArea { get; set; }
        /// <summary>
        /// RequestTypeGroupCode is nullable, so a request type can stand outside any group;
        /// RequestTypeGroupCodeNavigation is then null.
        /// </summary>
        public int? RequestTypeGroupCode { get; set; }
        public bool IsSmartRequest { get; set; }

        [ForeignKey(nameof(RequestTypeGroupCode))]
        public virtual WFRequestTypeGroup RequestTypeGroupCodeNavigation { get; set; }
        /// <summary>
        /// The list starts empty. With no ForeignKey attribute, the context's conventions or
        /// configuration match it to WFRequestTypeSubContractGroup rows.
        /// </summary>
        public virtual ICollection<WFRequestTypeSubContractGroup> WFRequestTypeSubContractGroupNavigations { get; set; } = new List<WFRequestTypeSubContractGroup>();
        public bool IsAffectOnHR { get; set; }
        /// <summary>
        /// ClosingDate and MonthlyCloseDate are nullable and stored separately from the
        /// IsRequestClosed and IsSignatureClosed flags.
        /// </summary>
        public DateTime? ClosingDate { get; set; }
        public DateTime? MonthlyCloseDate { get; set; }
        public bool IsRequestClosed { get; set; }
        public bool IsSignatureClosed { get; set; }
    }
}
