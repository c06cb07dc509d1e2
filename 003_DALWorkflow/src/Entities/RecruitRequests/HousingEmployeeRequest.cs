using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of an employee housing request: building, room type and room.
    /// </summary>
    [Table("WF_HousingEmployeeRequest")]
    public class HousingEmployeeRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public string BuildingCode { get; set; }
        public string RoomTypeCode { get; set; }
        public string RoomNumber { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestsCodeNavigation { get; set; }
    }
}
