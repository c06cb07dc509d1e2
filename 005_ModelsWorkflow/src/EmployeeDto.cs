/*
 * Employee and user data in one object: user id, email and mobile, employee code and names,
 * optional level and delegation id, an Active byte, a position code, a guide string and a nullable
 * Sex flag.
 */
namespace Models.Workflow
{
    public class EmployeeDto
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
        public int EmployeeCode { get; set; }
        public string English_Name { get; set; }
        public string Arabic_Name { get; set; }
        public byte? LevelCode { get; set; }
        public int? DelegationId { get; set; }
        public byte Active { get; set; }
        public string PositionCode { get; set; }
        public string EmployeeGuide { get; set; }
        public bool? Sex { get; set; }
    }
}
