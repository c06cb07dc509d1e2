/*
 * Declares loan type reads by code: the type itself, its details and its list of split rows.
 */
using System.Collections.Generic;
using DAL.Workflow.Entities.FinancialRequests;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ILoanTypeRepo
    {
        LoanType GetById(int loanTypeCode);
        LoanType GetByLoanTypeById(int loanTypeCode);
        LoanTypeDetials GetLoanTypeDetails(int loanTypeCode);
        List<LoanTypeSplit> GetLoanTypeSplit(int loanTypeCode);
    }
}
