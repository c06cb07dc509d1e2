/*
 * Lookup row for a task category, with names in two languages, an active flag, an optional
 * SubmitBeforTaskDate value, and the tasks filed under it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// A category that employees' tasks are filed under.
    /// </summary>
    [Table("CategoryTask")]
    public class CategoryTask
    {
        /// <summary>
        /// Fills Tasks with an empty set, so a new category never has a null collection.
        /// </summary>
        public CategoryTask()
        {
            Tasks = new HashSet<Task>();
        }

        [Key]
        public int CategoryTaskCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public int? SubmitBeforTaskDate { get; set; }

        /// <summary>
        /// Task here is the entity of this namespace. Importing System.Threading.Tasks would make
        /// the name ambiguous.
        /// </summary>
        public virtual ICollection<Task> Tasks { get; set; }
    }
}
