/*
 * Builds the grid of sections a manager manages, each with the employee who replaces the manager
 * there. Sections come from GetManagerSections. When a request code is given, replacements already
 * stored for that request and request type override the default replacementEmployeeCode. Names are
 * then filled in by a second query that fetches only the distinct replacement employees, so the
 * method makes at most three database round trips.
 */
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.General
{
    public class ReplacementOrganizationStructureAppService : IReplacementOrganizationStructureAppService, ILogData
    {
        /// <summary>
        /// The organization structure type of a section.
        /// </summary>
        private const int SectionStructureType = 1;

        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public ReplacementOrganizationStructureAppService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The sections the manager manages, each with its replacement: the one stored for the
        /// request when there is one, otherwise the replacement employee given.
        /// </summary>
        public async Task<List<ReplacementOrganizationStructureGridDto>> GetOrganizationStructuresByManager(int managerCode, long? requestCode, int requestTypeCode, int? replacementEmployeeCode)
        {
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

            var sections = await _unitOfWork.ReplacementOrganizationStructureRepo.GetManagerSections(managerCode).ToListAsync();

            var stored = new Dictionary<string, int>();
            if (requestCode.HasValue)
            {
                // Only section-type rows count. Grouping and taking the first row keeps one
                // replacement per section, so duplicate stored rows for a section do not break
                // ToDictionary; the grouping runs in memory after ToListAsync.
                stored = (await _unitOfWork.ReplacementOrganizationStructureRepo.GetAll()
                    .Where(r => r.RequestCode == requestCode.Value && r.RequestTypeCode == requestTypeCode && r.OrganizationStructureTypeCode == SectionStructureType)
                    .ToListAsync())
                    .GroupBy(r => r.OrganizationStructureCode).ToDictionary(g => g.Key, g => g.First().ReplacementEmployeeCode);
            }

            var list = sections.Select(s => new ReplacementOrganizationStructureGridDto
            {
                OrganizationStructureCode = s.SectionCode,
                OrganizationStructureTypeCode = SectionStructureType,
                OrganizationStructureName = arabic ? (s.Arabic_Name ?? s.ArabicName) : s.Name,
                ReplacementEmployeeCode = stored.TryGetValue(s.SectionCode, out int code) ? code : replacementEmployeeCode
            }).ToList();

            // Only non-null codes are kept, with duplicates removed, so the Contains list sent to
            // the database stays small.
            var employeeCodes = list.Where(x => x.ReplacementEmployeeCode.HasValue).Select(x => x.ReplacementEmployeeCode.Value).Distinct().ToList();
            var employees = await _unitOfWork.EmployeeRepo.GetAllQueryable().AsNoTracking()
                .Where(e => employeeCodes.Contains(e.EmployeeCode))
                .Select(e => new { e.EmployeeCode, e.Name, e.Arabic_Name }).ToListAsync();

            foreach (var item in list.Where(x => x.ReplacementEmployeeCode.HasValue))
            {
                var employee = employees.FirstOrDefault(e => e.EmployeeCode == item.ReplacementEmployeeCode);
                // A code with no matching employee leaves the name null.
                item.ReplacementEmployeeName = employee == null ? null : (arabic ? employee.Arabic_Name : employee.Name);
            }

            return list;
        }
    }
}
