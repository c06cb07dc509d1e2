using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewEmployeesRequestSignatureRepo
    {
        List<NewEmployeesRequestSignature> GetNewEmployeesRequestSignature(long id);
        NewEmployeesRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(NewEmployeesRequestSignature signature, out long signatureId);
        /// <summary>
        /// The user's signatures that are pending now or already taken, newest request first.
        /// </summary>
        IQueryable<NewEmployeesRequestSignature> GetNewEmployeesRequestSignaturesByUser(DAL.Workflow.Models.RequestSearchModel search);
    }
}
