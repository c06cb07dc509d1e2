/*
 * Finds the grant row of a social care type that matches an employee's level, using two queries in
 * turn.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class SocialCareTypeRepo : ISocialCareTypeRepo
    {
        private readonly WorkflowContext _context;

        public SocialCareTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The care type's grant for the employee's level; null when it has none.
        /// </summary>
        public SocialCareTypeLevel GetSocialCareTypeLevel(int socialCareTypeCode, int employeeCode)
        {
            // The first query fetches only the employee's LevelCode; an unknown employee gives the
            // default of LevelCode's type instead of an error.
            var levelCode = _context.Employees.Where(e => e.EmployeeCode == employeeCode).Select(e => e.LevelCode).FirstOrDefault();
            // The second query matches both type and level and returns the first match as a
            // detached copy, or null when no row matches.
            return _context.SocialCareTypeLevels.AsNoTracking().FirstOrDefault(l => l.SocialCareTypeCode == socialCareTypeCode && l.LevelCode == levelCode);
        }
    }
}
