/*
 * Lists, for one request type, the signatures that are waiting on their signer now, as
 * NotificationRequestDto rows, and passes month counts through to DateUtilities. Types that keep
 * signatures in their own table are answered by an EF query built in a switch on the type, through
 * the WorkflowContext. Every other type falls through to the master signatures from the unit of
 * work's MasterRequestRepo. Both paths apply the same three filters (signature pending, signer's
 * turn, request pending) and build LastSignatureDate the same way, so callers get comparable rows.
 * Each call runs its query once and returns a materialized list.
 */
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.RecruitRequests;
using Models.Workflow;
using Models.Workflow.Resource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Holds no state beyond the two injected data sources, so results depend only on the arguments
    /// and the stored rows.
    /// </summary>
    public class WfCommonAppService : IWfCommonAppService
    {
        /// <summary>
        /// The unit of work serves the master-request path; the context serves the own-table
        /// queries through Set&lt;T&gt;.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly WorkflowContext _context;

        public WfCommonAppService(IUnitOfWork unitOfWork, WorkflowContext context)
        {
            _unitOfWork = unitOfWork;
            _context = context;
        }

        /// <summary>
        /// Signatures of the request type that wait on their signer now (pending, at the signer's
        /// turn, on a pending request). LastSignatureDate is the date of the request's latest
        /// signature action, or its creation date when nobody has signed yet. With isAutoApproval,
        /// cancelled requests are left out. The request types that sign in their own table (those
        /// the auto-approval job signs through their own service) read that table, the rest
        /// WF_MasterRequestsSignatures.
        /// </summary>
        public List<NotificationRequestDto> GetPendingRequestSigLstByUser(int requestTypeId, bool isAutoApproval)
        {
            // The enum values are cast to byte once and captured by every query below, where they
            // are compared with the byte columns Approved, Turn and DepartmentApproval.
            byte pending = (byte)Approved.Pending, yourTurn = (byte)WfTurns.SignaturePendingYourTurn, open = (byte)departmentApproval.Pending;
            // Each arm only builds a query, and nothing runs until ToList; an unlisted type gives
            // null. LastSignatureDate is the Max of the request's signature dates, which is null
            // when none is dated, so the request's own date (CreationDate, AddDate or
            // RecordAddDate, by type) is used instead. For example, signatures dated day 3, day 5
            // and undated give day 5. Only the CasualTrip, NewEmployee and CandidateRequest arms
            // test Canceled, and the other arms ignore isAutoApproval. In those three arms,
            // !(isAutoApproval && Canceled) is true for every row when isAutoApproval is false.
            IQueryable<NotificationRequestDto> ownTable = (CoreEnums.WorkflowRequests)requestTypeId switch
            {
                CoreEnums.WorkflowRequests.CombinedVacationRequest => _context.Set<CombinedVacationRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.VacationRequestCodeNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.VacationRequestCode, SignatureId = s.VacationRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.VacationRequestCodeNavigation.CombinedVacationRequestSignatures.Max(o => o.SignatureDate) ?? s.VacationRequestCodeNavigation.CreationDate }),
                CoreEnums.WorkflowRequests.Permission => _context.Set<PermissionRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.PermissionRequestCodeNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.PermissionRequestId, SignatureId = s.PermissionRequestSignatureId, UserId = s.UserId,
                        LastSignatureDate = s.PermissionRequestCodeNavigation.PermissionRequestSignatures.Max(o => o.SignatureDate) ?? s.PermissionRequestCodeNavigation.AddDate }),
                CoreEnums.WorkflowRequests.Overtime => _context.Set<OverTimeRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.OverTimeRequestCodeNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.OverTimeRequestId, SignatureId = s.OverTimeRequestSignatureId, UserId = s.UserId,
                        LastSignatureDate = s.OverTimeRequestCodeNavigation.WfOverTimeRequestSignatures.Max(o => o.SignatureDate) ?? s.OverTimeRequestCodeNavigation.RecordAddDate }),
                CoreEnums.WorkflowRequests.MissingFingerPrint => _context.Set<FingerPrintRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.FingerPrintRequestCodeNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.FingerPrintRequestId, SignatureId = s.FingerPrintRequestSignatureId, UserId = s.UserId,
                        LastSignatureDate = s.FingerPrintRequestCodeNavigation.FingerPrintRequestSignature.Max(o => o.SignatureDate) ?? s.FingerPrintRequestCodeNavigation.RecordAddDate }),
                CoreEnums.WorkflowRequests.CasualTrip => _context.Set<WF_CasualRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.WF_CasualRequest.DepartmentApproval == open && !(isAutoApproval && s.WF_CasualRequest.Canceled))
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.CasualRequestCode, SignatureId = s.CasualRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.WF_CasualRequest.WF_CasualRequestSignature.Max(o => o.SignatureDate) ?? s.WF_CasualRequest.CreationDate }),
                CoreEnums.WorkflowRequests.Loans => _context.Set<LoanRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.LoanRequestCodeNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.LoanRequestId, SignatureId = s.LoanRequestSignatureId, UserId = s.UserId,
                        LastSignatureDate = s.LoanRequestCodeNavigation.LoanRequestSignatures.Max(o => o.SignatureDate) ?? s.LoanRequestCodeNavigation.RecordAddDate }),
                CoreEnums.WorkflowRequests.NewEmployee => _context.Set<WF_NewHireRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.NewHireRequestCodeNavigation.DepartmentApproval == open && !(isAutoApproval && s.NewHireRequestCodeNavigation.Canceled))
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.NewHireRequestCode, SignatureId = s.NewHireRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.NewHireRequestCodeNavigation.NewHireRequestSignatures.Max(o => o.SignatureDate) ?? s.NewHireRequestCodeNavigation.CreationDate }),
                CoreEnums.WorkflowRequests.Promotion => _context.Set<PromotionRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.WfPromotionRequestCodeNavgation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.PromotionRequestCode, SignatureId = s.PromotionRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.WfPromotionRequestCodeNavgation.PromotionRequestSignatureNavigation.Max(o => o.SignatureDate) ?? s.WfPromotionRequestCodeNavgation.CreationDate }),
                CoreEnums.WorkflowRequests.PenaltyRequest => _context.Set<PenaltyRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.WFPenaltyRequestNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.PenaltyRequestCode, SignatureId = s.PenaltyRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.WFPenaltyRequestNavigation.WFPenaltyRequestSignature.Max(o => o.SignatureDate) ?? s.WFPenaltyRequestNavigation.CreationDate }),
                CoreEnums.WorkflowRequests.CompansationForWork => _context.Set<CompensationRequestForADayOfRestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.CompensationRequestForAdayOfRest.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.CompensationRequestCode, SignatureId = s.CompensationRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.CompensationRequestForAdayOfRest.CompensationRequestForADayOfRestSignatures.Max(o => o.SignatureDate) ?? s.CompensationRequestForAdayOfRest.CreationDate }),
                CoreEnums.WorkflowRequests.CandidateRequest => _context.Set<NewEmployeesRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.NewEmployeesRequestCodeNavigation.DepartmentApproval == open && !(isAutoApproval && s.NewEmployeesRequestCodeNavigation.Canceled))
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.NewEmployeesRequestCode, SignatureId = s.NewEmployeesRequestSignatureCode, UserId = s.SecurityUserCode,
                        LastSignatureDate = s.NewEmployeesRequestCodeNavigation.NewEmployeesRequestSignatures.Max(o => o.SignatureDate) ?? s.NewEmployeesRequestCodeNavigation.CreationDate }),
                CoreEnums.WorkflowRequests.ChangeDayOff => _context.Set<WF_ChangeDayoffRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.WF_ChangeDayoffRequest.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.ChangeDayoffRequestId, SignatureId = s.ChangeDayoffRequestSignatureId, UserId = s.UserId,
                        LastSignatureDate = s.WF_ChangeDayoffRequest.ChangeDayoffRequestSignatureCodeNavigation.Max(o => o.SignatureDate) ?? s.WF_ChangeDayoffRequest.RecordAddDate }),
                CoreEnums.WorkflowRequests.Resignation => _context.Set<ResignationRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.ResignationRequestNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.ResignationRequestCode, SignatureId = s.ResignationRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.ResignationRequestNavigation.ResignationRequestSignatures.Max(o => o.SignatureDate) ?? s.ResignationRequestNavigation.CreationDate }),
                // The disclaimer has no request row: its chain is the signatures of the same request
                // code and type, opened on their CreationDate.
                CoreEnums.WorkflowRequests.DisclaimerOfSalary => _context.Set<DisclaimerRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.RequestCode, SignatureId = s.DisclaimerRequestSignatureId, UserId = s.UserId,
                        LastSignatureDate = _context.Set<DisclaimerRequestSignature>().Where(o => o.RequestCode == s.RequestCode && o.RequestTypeId == s.RequestTypeId).Max(o => o.SignatureDate) ?? s.CreationDate }),
                CoreEnums.WorkflowRequests.AirTicket => _context.Set<WF_AirTicketRequestSignature>()
                    .Where(s => s.Approved == pending && s.Turn == yourTurn && s.AirTicketRequestCodeNavigation.DepartmentApproval == open)
                    .Select(s => new NotificationRequestDto { RequestTypeId = requestTypeId, RequestId = s.AirTicketRequestCode, SignatureId = s.AirTicketRequestSignatureCode, UserId = s.UserCode,
                        LastSignatureDate = s.AirTicketRequestCodeNavigation.WF_AirTicketRequestSignatures.Max(o => o.SignatureDate) ?? s.AirTicketRequestCodeNavigation.CreationDate }),
                _ => null
            };
            // A listed type returns here even when its list is empty; only an unlisted type
            // reaches the master signatures.
            if (ownTable != null)
                return ownTable.ToList();

            // Master requests of every type share one signature table, so the type is matched on
            // the parent's RequestTypeCode alongside the three pending filters.
            var signatures = _unitOfWork.MasterRequestRepo.GetAllSignatures()
                .Where(s => s.MasterRequestCodeNavigation.RequestTypeCode == requestTypeId
                            && s.Approved == (byte)Approved.Pending
                            && s.Turn == (byte)WfTurns.SignaturePendingYourTurn
                            && s.MasterRequestCodeNavigation.DepartmentApproval == (byte)departmentApproval.Pending);
            // The cancelled filter is added only in auto-approval mode; otherwise cancelled
            // requests are included.
            if (isAutoApproval)
                signatures = signatures.Where(s => !s.MasterRequestCodeNavigation.Canceled);

            // Undated signatures are dropped before Max. A request with no dated signature
            // therefore gets an empty set, Max gives null, and CreationDate is used.
            return signatures.Select(s => new NotificationRequestDto
            {
                RequestTypeId = requestTypeId,
                RequestId = s.MasterRequestCode,
                SignatureId = s.MasterRequestSignatureCode,
                UserId = s.UserCode,
                LastSignatureDate = s.MasterRequestCodeNavigation.WfMasterRequestsSignatures
                    .Where(o => o.SignatureDate != null)
                    .Max(o => o.SignatureDate) ?? s.MasterRequestCodeNavigation.CreationDate
            }).ToList();
        }

        public int GetMonthsBetween(DateTime from, DateTime to)
        {
            // Pure pass-through; the month-count rule lives in DateUtilities.GetMonthsBetween.
            return DateUtilities.GetMonthsBetween(from, to);
        }
    }
}
