/*
 * Describes a login into a project: the log and login ids, an optional project code, and the unit
 * and task rows chosen for that log.
 */
using System.Collections.Generic;

namespace Models.Workflow
{
    public class FingerAreaLogInProjectDto
    {
        public int FingerAreaLogId { get; set; }
        public int LoginId { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        public List<FingerAreaLogUnitsDto> FingerAreaLogUnits { get; set; }
        public List<FingerAreaLogTasksDto> FingerAreaLogTasks { get; set; }
    }
}
