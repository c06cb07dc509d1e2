using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewHireRequestSignatureRepo
    {
        IQueryable<WF_NewHireRequestSignature> GetNewHireRequestSignaturesByUser(RequestSearchModel search);
        WF_NewHireRequestSignature GetSignatureById(int id);
        List<WF_NewHireRequestSignature> GetNewHireRequestSignatures(int id);
        /// <summary>
        /// Stores the signer's decision and moves the chain on; returns the next signer's user code, or 0.
        /// </summary>
        int SaveSignature(WF_NewHireRequestSignature signature, RequestType requestType, out int signatureCode);
    }
}
