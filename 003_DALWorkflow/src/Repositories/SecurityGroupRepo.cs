/*
 * Lists the security groups a user belongs to, and disposes the shared context on Dispose.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class SecurityGroupRepo : ISecurityGroupRepo<SecurityGroup>
    {
        private WorkflowContext _context;

        public SecurityGroupRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The groups the user belongs to (SecurityUserGroups).
        /// </summary>
        public List<SecurityGroup> GetAll(int userCode)
        {
            // An EXISTS subquery is used instead of a join, so each group is returned once even
            // when the membership table holds the same pair twice. Results are untracked.
            return _context.SecurityGroups.AsNoTracking()
                .Where(g => _context.SecurityUserGroups.Any(u => u.SecurityUserCode == userCode && u.SecurityGroupCode == g.SecurityGroupCode))
                .ToList();
        }

        public void Dispose()
        {
            // Disposing the repository disposes the injected context; a second call finds the
            // field null and returns.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
