/*
 * Lookup entity keyed by SemesterCode, holding a display name and an Arabic name.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Semester
    {
        [Key]
        public int SemesterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
