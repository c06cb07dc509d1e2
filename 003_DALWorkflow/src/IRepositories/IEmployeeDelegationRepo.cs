/*
 * Finds the employee delegation that applies on a request date for an employee and request type,
 * either with an optional employee code or against a database named by a connection string.
 */
using DAL.Workflow.Entities;
using System;

namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeDelegationRepo<TEmployeeDelegation>:IDisposable
    {
        EmpDelegation GetDelegatorUserId(DateTime requestDate, int employeeId, RequestType requestType, int? employeeCode);
        EmpDelegation GetDelegatorUser(DateTime requestDate, int employeeId, RequestType requestType, string connection);
    }
}
