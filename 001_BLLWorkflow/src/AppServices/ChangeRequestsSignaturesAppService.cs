/*
 * Reads master request signatures through the unit of work's master request repository and writes
 * signer changes back. Both write methods first copy LogData onto the unit of work. They then
 * reload the stored signatures of the request type whose codes the caller listed, change those
 * stored rows rather than the DTOs, and commit once. Each returns Commit's result. The caller sets
 * LogData before a write.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using Models.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Hands master request signatures over to another signer, and refuses the pending requests
    /// of resigned employees.
    /// </summary>
    public class ChangeRequestsSignaturesAppService : IChangeRequestsSignaturesAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller; each write hands it to the unit of work before any repository call.
        /// </summary>
        public LogData LogData { get; set; }

        public ChangeRequestsSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public List<ChangeRequestsSignaturesDto> GetRequestSignatures(int? srchRequestTypeCode, int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country, DateTime? srchFromDate, DateTime? srchToDate)
        {
            var signatures = _unitOfWork.MasterRequestRepo.GetMasterChangeRequestsSignatures(srchTurn, srchUserCode, srchRequestTypeCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode, notActiveEmpsCheckBox, country, srchFromDate, srchToDate);
            // Newest master request first by descending code, and within one request its steps in
            // ascending step order.
            return _mapper.Map<List<ChangeRequestsSignaturesDto>>(signatures.OrderByDescending(s => s.MasterRequestCode).ThenBy(s => s.StepNumber).ToList());
        }

        /// <summary>
        /// Gives the listed signatures of the request type to the delegated user, recording who
        /// changed them, when, and the former signer.
        /// </summary>
        public int SaveRequestSignatures(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            _unitOfWork.LogData = LogData;
            // Only the signer is taken from the stored row: the former signer recorded is the
            // stored UserCode, whatever the DTO carries.
            foreach (var signature in StoredSignatures(lstRequestSignatures, requestTypeCode))
                _unitOfWork.MasterRequestRepo.SaveMasterRequestSignatures(signature, delegatedUserCode, changedBy, changeDate, signature.UserCode);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Refuses the listed signatures of the request type that still wait, and with them their
        /// requests.
        /// </summary>
        public int RefuseResignedEmpRequests(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode)
        {
            _unitOfWork.LogData = LogData;
            // Only signatures still pending are refused, so approved or already refused ones stay
            // as they are and a repeat call changes nothing more.
            foreach (var signature in StoredSignatures(lstRequestSignatures, requestTypeCode).Where(s => s.Approved == (byte)Approved.Pending))
            {
                signature.Approved = (byte)Approved.Refused;
                signature.Turn = (byte)WfTurns.SignatureActionTaken;
                signature.SignatureDate = DateTime.Now;
                _unitOfWork.MasterRequestRepo.UpdateMasterRequestSignaturesForNotActiveEmps(signature);
                // Refusing one pending signature refuses its whole request through the loaded
                // master request.
                signature.MasterRequestCodeNavigation.DepartmentApproval = (byte)departmentApproval.Refused;
                _unitOfWork.MasterRequestRepo.UpdateMasterRequest(signature.MasterRequestCodeNavigation);
            }
            return _unitOfWork.Commit();
        }

        private List<DAL.Workflow.Entities.WfMasterRequestsSignature> StoredSignatures(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode)
        {
            // Only the codes are read from the DTOs; an empty list yields no rows, yet the callers
            // still commit.
            var codes = lstRequestSignatures.Select(s => s.MasterRequestSignatureCode).ToList();
            // The request type is the only filter passed; listed codes absent from that type's
            // signatures are dropped without error.
            return _unitOfWork.MasterRequestRepo.GetMasterChangeRequestsSignatures(null, null, requestTypeCode, null, null, null, false, null, null, null)
                .Where(s => codes.Contains(s.MasterRequestSignatureCode)).ToList();
        }
    }
}
