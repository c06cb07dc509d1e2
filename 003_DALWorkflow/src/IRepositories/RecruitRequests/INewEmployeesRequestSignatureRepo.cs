using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewEmployeesRequestSignatureRepo
    {
        List<NewEmployeesRequestSignature> GetNewEmployeesRequestSignature(long id);
    }
}
