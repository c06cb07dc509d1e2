/*
 * Finds the closing exceptions recorded for one user on one request type up to a given moment.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Collections.Generic;
using System;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class RequestTypeClosingExceptionRepo : IRequestTypeClosingExceptionRepo
    {
        private readonly WorkflowContext _context;

        public RequestTypeClosingExceptionRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<RequestTypeClosingException> GetExceptionsFiltered(int requestTypeId, int userCode, DateTime date)
        {
            // All three conditions must hold. ExceptionDate <= date takes in every earlier
            // exception as well as those at that moment, and the comparison keeps time of day, so
            // an exception dated later the same day than the passed time is left out.
            return _context.RequestTypeClosingExceptions.AsNoTracking()
                .Where(e => e.RequestTypeId == requestTypeId && e.UserCode == userCode && e.ExceptionDate <= date)
                .ToList();
        }
    }
}
