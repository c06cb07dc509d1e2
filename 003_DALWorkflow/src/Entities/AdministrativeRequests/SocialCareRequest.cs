using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// The details of a social care request: the care type, the booking start, the due value and the approved cost.
    /// </summary>
    [Table("WF_SocialCareRequest")]
    public class SocialCareRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int SocialCareTypeCode { get; set; }
        public DateTime StartBookingDate { get; set; }
        public double DueValue { get; set; }
        public double? Cost { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
