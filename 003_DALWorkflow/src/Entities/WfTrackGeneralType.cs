using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A general type (of employees) a track serves.
    /// </summary>
    [Table("WF_TrackGeneralType")]
    public class WfTrackGeneralType
    {
        [Key]
        public int TrackGeneralTypeCode { get; set; }
        public int TrackId { get; set; }
        public int GeneralTypeCode { get; set; }
    }
}
