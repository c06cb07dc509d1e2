namespace Models.Workflow
{
    public class EmployeeDto
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
    }
}
