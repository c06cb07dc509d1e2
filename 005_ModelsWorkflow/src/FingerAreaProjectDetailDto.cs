/*
 * Carries a check-point log with its optional area, a flag for attendance by project, and the list
 * of projects attached to it.
 */
using Models.Workflow.General;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class FingerAreaProjectDetailDto
    {
        public int FingerAreaCheckPointLogCode { get; set; }
        public int? FingerAreaCode { get; set; }
        public bool UserAttendanceByProject { get; set; }
        public List<FingerAreaProjectsDto> FingerAreaProjects { get; set; }
    }
}
