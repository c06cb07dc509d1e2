/*
 * Finds the delegation that is active for an employee on a given date and covers a given request
 * type, in two ways. One is an Entity Framework query over the injected WorkflowContext that loads
 * the sections, the delegator and the delegator's security users. The other is a Dapper query on a
 * separate connection that loads only the delegator employee afterwards. The repository disposes
 * the context it receives.
 */
using DAL.Workflow.ApplicationContext;
using IRep = DAL.Workflow.IRepositories;
using System;
using System.Linq;
using System.Text;
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using System.Data;

using System.Data.SqlClient;
using Dapper;
using DALTATO.Dapper;
namespace DAL.Workflow.Repositories
{
    public class EmployeeDelegationRepo : IRep.IEmployeeDelegationRepo<EmpDelegation>, IDisposable
    {

        private WorkflowContext _context;

        public EmployeeDelegationRepo( WorkflowContext context)
        {
            _context = context;
           
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing == false)
                return;

            // Clearing the field after disposal makes a second Dispose call return here instead of
            // disposing the context twice.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;

        }
        #endregion

        public EmpDelegation GetDelegatorUserId(DateTime requestDate,int employeeId,RequestType requestType ,int? employeeCode)
        {
            var requestTypeId = (int)requestType;
            // Results are not tracked, and the date window includes both ends, so a request dated
            // on ToDate still matches; SingleOrDefault throws if more than one active delegation
            // matches.
            return _context.EmpDelegations.Include(p => p.EmpDelegationSections)
                .Include(p => p.DelegatorEmployee)
                .Include(p=>p.DelegatorEmployee.SecurityUsers)
            .AsNoTracking()
            .Where(p => p.RowStatusCode != 0) 
            .Where(w=>w.EmployeeId==employeeId && requestDate >= w.FromDate && requestDate <= w.ToDate)
            .Where(w => w.EmpDelegationDetails.Any(p => p.DelegationTypeId == requestTypeId)).SingleOrDefault();
        }

        public EmpDelegation GetDelegatorUser(DateTime requestDate, int employeeId, RequestType requestType, string connection)
        {
            var requestTypeId = (int)requestType;
            using (IDbConnection dbConnection = SharedKernel.Global.ConnectionStringData.CreateConnection(connection))
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.AppendLine("SELECT * FROM Emp_Delegation  ");
                sqlCommand.AppendLine($"WHERE RowStatusCode != 0 and EmployeeId={employeeId}");
                sqlCommand.AppendLine("and FromDate <=@requestDate and ToDate >=@requestDate");
                sqlCommand.AppendLine($"and {requestTypeId} in (select DelegationTypeId from Emp_DelegationDetail where Emp_DelegationDetail.DelegationId=Emp_Delegation.DelegationId ) ");

                // Unlike the Entity Framework query, several matches do not throw here; the first
                // row returned is used.
                var delegation= dbConnection.Query<EmpDelegation>(sqlCommand.ToString(), new {requestDate}).FirstOrDefault();
                if (delegation != null)
                {
                    // The delegator is found by matching Employees.EmployeeCode to DelegatorId,
                    // through a separate DapperDataLayer call on the same connection string rather
                    // than the open connection.
                    delegation.DelegatorEmployee = DapperDataLayer
                        .Query<Employee>(connection, $" SELECT * FROM Employees WHERE  EmployeeCode={delegation.DelegatorId} ").FirstOrDefault();

                }

                return delegation;
            }
        }
    }
}
