/*
 * Maps WF_TrainingCourseRequest rows; because the key is the row's own code rather than
 * MasterRequestCode, one master request can hold several course rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// One course asked for by a training course request.
    /// </summary>
    [Table("WF_TrainingCourseRequest")]
    public class TrainingCourseRequest
    {
        [Key]
        public int TrainingCourseRequestCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int CourseCode { get; set; }
        /// <summary>
        /// The navigation is loaded through MasterRequestCode, so that value must match an existing
        /// master request.
        /// </summary>
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
