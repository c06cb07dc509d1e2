namespace Models.Workflow
{
    /// <summary>
    /// The fields the mail template of a deleted request is rendered with.
    /// </summary>
    public class DeletedRequestFields
    {
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string RequestDate { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
    }
}
