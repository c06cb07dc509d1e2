/*
 * Records one status action on a new-employees request: the new status code, a comment, who acted
 * and when.
 */
using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewEmployeesRequestStatusDto
    {
        /// <summary>
        /// Long, as on WfHireCandidateRequestOutPutDto, so codes move between the two without a
        /// cast.
        /// </summary>
        public long NewEmployeesRequestCode { get; set; }
        public int EmploymentStatusCode { get; set; }
        public string Comment { get; set; }
        public int ActionBy { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
