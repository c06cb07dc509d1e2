/*
 * Holds one blocked password, with a nullable code so a record can exist without one.
 */
namespace Models.Workflow.General
{
    public class BlockedPasswordsDto
    {
        public int? BlockedPasswordCode { get; set; }
        public string Password { get; set; }
    }
}
