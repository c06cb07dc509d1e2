using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class SocialCareRequestRepo : ISocialCareRequestRepo
    {
        private readonly WorkflowContext _context;

        public SocialCareRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its SocialCareRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.SocialCareRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(SocialCareRequest entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
        }

        /// <summary>
        /// The cost already granted to the employee for the care type in the booking year, over
        /// his other requests that are neither refused nor canceled.
        /// </summary>
        public double GetRequestSumCostForEmployee(int employeeCode, int masterRequestCode, int socialCareTypeCode, int year)
        {
            return _context.SocialCareRequests
                .Where(s => s.MasterRequestCode != masterRequestCode
                            && s.SocialCareTypeCode == socialCareTypeCode
                            && s.StartBookingDate.Year == year
                            && s.MasterRequestCodeNavigation.EmployeeCode == employeeCode
                            && s.MasterRequestCodeNavigation.DepartmentApproval != (byte)departmentApproval.Refused
                            && !s.MasterRequestCodeNavigation.Canceled)
                .Sum(s => s.Cost) ?? 0;
        }
    }
}
