/*
 * Reads a loan type by its code, with or without its details navigation, along with its detail row
 * and its split rows, all from the shared workflow context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    public class LoanTypeRepo : ILoanTypeRepo
    {
        private readonly WorkflowContext _context;

        public LoanTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public LoanType GetById(int loanTypeCode)
        {
            // Includes LoanTypeDetialsNavigation, while GetByLoanTypeById runs the same lookup
            // without it; both return null for an unknown code.
            return _context.LoanTypes.Include(p => p.LoanTypeDetialsNavigation).FirstOrDefault(p => p.LoanTypeCode == loanTypeCode);
        }

        public LoanType GetByLoanTypeById(int loanTypeCode)
        {
            return _context.LoanTypes.FirstOrDefault(p => p.LoanTypeCode == loanTypeCode);
        }

        public LoanTypeDetials GetLoanTypeDetails(int loanTypeCode)
        {
            // Returns the first matching detail row, or null when the type has none.
            return _context.LoanTypeDetials.FirstOrDefault(p => p.LoanTypeCode == loanTypeCode);
        }

        public List<LoanTypeSplit> GetLoanTypeSplit(int loanTypeCode)
        {
            // Sorted by LoanTypeSplitCode so callers always get the same order; an unknown code
            // gives an empty list.
            return _context.LoanTypeSplits.Where(p => p.LoanTypeCode == loanTypeCode).OrderBy(p => p.LoanTypeSplitCode).ToList();
        }
    }
}
