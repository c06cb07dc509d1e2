/*
 * Declares paged reading of project finger-print in and out records. It has separate saves for in
 * and out entries with the acting user, and lookup by id and removal.
 */
using DAL.Workflow.Models;
using Models.Workflow;
using DALTATO.ExtensionMethods.Paging;
using System.Security;

namespace BLL.Workflow._IAppServices
{
    public interface IFingerPrintInOutProjectAppService : ILogData
    {
        PagingResult<EmployeeFingerAreaPointDto> GetFingerPrintInOutProject(RequestSearchModel search);
        int SaveFingerPrintInProject(FingerPrintInProjectDto value, int actionBy);
        int SaveFingerPrintOutProject(FingerPrintOutProjectDto value, int actionBy);
        FingerPrintInProjectDto GetById(int id);
        int Remove(int id);
    }
}
