/*
 * Rehire details of a master request. Its back link forms a cycle with
 * WfMasterRequestDto.WF_RehireEmployeeRequestNavigation when both are filled.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfRehireEmployeeRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public System.DateTime? RehireDate { get; set; }
        public int? ContractCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}
