/*
 * Builds the request-tracker list for one creator as a deferred query over master requests. The
 * query joins request types, statuses and employees and projects straight into
 * RequestTrackerModel, so only the needed columns are read. The caller executes the returned
 * IQueryable, filters it further or pages it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The request tracker: the master requests a user created, with their type, department
    /// approval status and employee names.
    /// </summary>
    public class RequestTrackerRepo : IRequestTrackerRepo
    {
        private readonly WorkflowContext _context;

        public RequestTrackerRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<RequestTrackerModel> GetRequestTrackerByUser(RequestTrackerSearchModel search)
        {
            // Requests whose status or employee row is missing still show, with empty names; a
            // request without a follow status is under following.
            return from request in _context.Set<WfMasterRequest>()
                   join requestType in _context.Set<WfRequestType>() on request.RequestTypeCode equals (int?)requestType.RequestTypeId
                   join requestStatus in _context.Set<WfRequestStatus>() on request.DepartmentApproval equals (byte?)requestStatus.RequestStatusId into statuses
                   from requestStatus in statuses.DefaultIfEmpty()
                   join employee in _context.Set<Employee>() on request.EmployeeCode equals (int?)employee.EmployeeCode into employees
                   from employee in employees.DefaultIfEmpty()
                   where request.CreatedBy == search.SrchUserId
                   select new RequestTrackerModel
                   {
                       // Every row comes from WfMasterRequest, so IsMasterRequest is always true
                       // here.
                       RequestCode = request.MasterRequestCode,
                       EmployeeCode = request.EmployeeCode,
                       EmployeeArabicName = employee.Arabic_Name,
                       EmployeeEnglishName = employee.Name,
                       RequestTypeCode = request.RequestTypeCode,
                       RequestTypeName = requestType.RequestTypeName,
                       RequestTypeNameEn = requestType.RequestTypeNameEn,
                       RequestStatusName = requestStatus.RequestStatusName,
                       RequestStatusNameEn = requestStatus.RequestStatusNameEn,
                       FollowStatusCode = request.FollowStatusCode ?? (byte)WorkflowEnums.WfFollowStatusEnum.UnderFollowing,
                       RequestDate = request.RequestDate,
                       CreationDate = request.CreationDate,
                       Notes = request.Notes,
                       DepartmentApproval = request.DepartmentApproval,
                       IsMasterRequest = true,
                   };
        }
    }
}
