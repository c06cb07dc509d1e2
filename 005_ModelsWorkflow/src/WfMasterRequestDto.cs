namespace Models.Workflow
{
    public class WfMasterRequestDto
    {
        #region Master request
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int TrackCode { get; set; }
        public int? EmployeeCode { get; set; }
        public System.DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public System.DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public bool IsFromMobile { get; set; }
        public bool IsApplyDuplicate { get; set; }
        public SecurityUserDto CreatedByNavigation { get; set; }
        public System.Collections.Generic.List<WfMasterRequestsSignatureDto> WfMasterRequestsSignatures { get; set; }
        #endregion
        #region Academic
        public int? TrackTypeCode { get; set; }
        public int? SubContractGroupCode { get; set; }
        public int? AssignmentCode { get; set; }
        public AcademicAwardDto AcademicAward { get; set; }
        public AcademicCoExtraCurricularActivityDto AcademicCoExtraCurricularActivity { get; set; }
        public AcademicSponserDto AcademicSponser { get; set; }
        public AcademicStructInstCapBuildExpansionDto AcademicStructInstCapBuildExpansion { get; set; }
        #endregion
    }
}
