/*
 * A user type with two names; HaveEmployee is nullable, so it has three states.
 */
namespace Models.Workflow
{
    public class UserTypeDto
    {
        public int UserTypeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public bool? HaveEmployee { get; set; }
    }
}
