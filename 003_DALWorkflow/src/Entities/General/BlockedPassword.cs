using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// A word that may not occur in a user's password.
    /// </summary>
    public class BlockedPassword
    {
        [Key]
        public int BlockedPasswordCode { get; set; }
        public string Password { get; set; }
    }
}
