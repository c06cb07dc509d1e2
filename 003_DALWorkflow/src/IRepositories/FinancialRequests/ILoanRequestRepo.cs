/*
 * Declares loan request storage along with the counts and totals used to check loan limits: per
 * employee by month or year, for guarantors, and for repeated loans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface ILoanRequestRepo
    {
        /// <summary>
        /// Returns a deferred query built from the search model, unlike the paged results that
        /// other request repositories return.
        /// </summary>
        IQueryable<LoanRequest> GetAll(RequestSearchModel search);
        LoanRequest GetById(long id);
        LoanRequest GetDetails(long id);
        LoanRequest GetWithOutSigById(long id);
        void Add(LoanRequest entity);
        void Edit(LoanRequest entity);
        void Remove(LoanRequest entity);
        void AddRequestsFiles(List<RequestsFile> requestsFiles);
        void SaveRequestSignatures(LoanRequest entity);
        bool TrackCanceledExist(long id);
        void SetBaseRequestCanceled(long id);
        List<LoanRequest> GetEmployeeLoanRequests(int employeeId);
        List<LoanRequestSplitDetail> LoanRequestSplitDetail(int loanRequestId);
        double GetEmployeeLoanAmountMonthlyRequestPerMonth(int employeeId, DateTime requestDate, int startPeriodTransaction, long? loanRequestId);
        int GetEmployeeLoanMonthlyRequestPerMonth(int employeeId, DateTime requestDate, long? loanRequestId);
        int GetEmployeeLoanMonthlyRequestPerYear(int employeeId, DateTime requestDate, long? loanRequestId);
        int GetEmployeeLoanAnnualRequestPerYear(int employeeId, DateTime requestDate, long? loanRequestId);
        /// <summary>
        /// Takes only the guarantor code, with no request date or request id to scope the count.
        /// </summary>
        int GetGuaranteeLoanAnnualCountPerYear(int guarantorCode);
        bool EmployeeIsGuarantee(long? loanRequestId, int employeeId, DateTime requestDate);
        /// <summary>
        /// Besides the bool result, returns through lastDate a date found by the check, which may
        /// be null.
        /// </summary>
        bool CheckEmployeeHaveRepeatLoan(int repeatLoan, int? repeatNumber, long? loanRequestId, int employeeId, DateTime requestDate, out DateTime? lastDate);
    }
}
