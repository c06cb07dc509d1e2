/*
 * Records one employment status change on a new employees request: the status code, a comment, who
 * acted and when.
 */
using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewEmployeesRequestEmploymentStatusHistoryDto
    {
        public long NewEmployeesRequestEmploymentStatusHistoryCode { get; set; }
        public long NewEmployeesRequestCode { get; set; }
        public int EmploymentStatusCode { get; set; }
        public string Comment { get; set; }
        public int ActionBy { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
