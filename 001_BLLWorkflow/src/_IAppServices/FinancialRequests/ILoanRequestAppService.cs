/*
 * A contract for the whole loan request lifecycle: paged listing, reads with and without
 * signatures, validation, budget and limit checks, saving with files and signatures, cancelling,
 * removing and notifying. Only Remove and SaveLoanRequest are awaitable.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.FinancialRequests
{
    public interface ILoanRequestAppService : ILogData, ISendMailData
    {
        PagingResult<LoanRequestGridDto> GetAll(RequestSearchDto search);
        LoanRequestDto GetDetails(long id, int userCode);
        LoanRequestDto GetById(long id);
        LoanRequestDto GetWithOutSigById(long id);
        /// <summary>
        /// Returns Task&lt;int&gt;, so the resulting number is available only after the task is
        /// awaited.
        /// </summary>
        Task<int> Remove(long id, int actionBy);
        /// <summary>
        /// When id is omitted, 0 is passed.
        /// </summary>
        Task SaveLoanRequest(LoanRequestDto loanRequest, string countryCode, long id = 0);
        void AddLoanRequestsFiles(List<RequestsFile> requestsFiles);
        bool ValidateLoanRequest(LoanRequestDto loanRequest);
        /// <summary>
        /// loanRequestId is nullable, so a call may supply no request id at all.
        /// </summary>
        double GetMaxAllowLoanAmount(int employeeId, DateTime requestDate, int loanTypeCode, long? loanRequestId, int actionBy);
        /// <summary>
        /// Any implementation must assign both out lists before it returns normally. Their types
        /// match the last two parameters of SendNotification.
        /// </summary>
        List<EmployeeDto> SaveLoanRequestSignatures(LoanRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz);
        void CancelRequest(long id, int actionBy, DateTime actionDate);
        double? GetTotalSalaryForEmployee(int userCode, int loanTypeCode, int employeeId);
        List<LoanRequestSplitDetailDto> GetLoanTypeSplit(int loanTypeCode, int? loanRequestId);
        bool CheckLoanRequestIsOverloadBudget(LoanRequestDto loanRequest);
        void SendNotification(LoanRequestDto loanRequestDto, List<EmployeeDto> lstMailAddresses, List<int> userIdz);
    }
}
