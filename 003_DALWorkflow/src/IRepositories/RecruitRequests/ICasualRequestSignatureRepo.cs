using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface ICasualRequestSignatureRepo
    {
        List<WF_CasualRequestSignature> GetCasualRequestSignature(long id);
        IQueryable<WF_CasualRequestSignature> GetCasualRequestsByUser(RequestSearchModel search);
        WF_CasualRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision and moves the chain on; returns the next signer's user code, or 0.
        /// </summary>
        int SaveSignature(WF_CasualRequestSignature signature, RequestType requestType, out long signatureCode);
    }
}
