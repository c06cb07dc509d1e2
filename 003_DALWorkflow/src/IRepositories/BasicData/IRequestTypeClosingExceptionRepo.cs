using DAL.Workflow.Entities.BasicData;
using System.Collections.Generic;
using System;
namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IRequestTypeClosingExceptionRepo
    {
        /// <summary>
        /// The closing exceptions of the request type given to the user on or before the date.
        /// </summary>
        List<RequestTypeClosingException> GetExceptionsFiltered(int requestTypeId, int userCode, DateTime date);
    }
}
