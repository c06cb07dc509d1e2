/*
 * Reads, saves and lists the onboarding checks of new hire requests through the unit of work's
 * NewHireOnboardingChecklistRepo, and maps entities to DTOs with AutoMapper. Reads use
 * AsNoTracking. Save and Remove load tracked entities, so one Commit writes their changes,
 * additions and removals together. Save and Remove copy LogData onto the unit of work before using
 * it, so the caller must set LogData first. GetAllSearch rolls the checks up into one grid row per
 * request for the acting user.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    public class NewHireOnboardingChecklistService : INewHireOnboardingChecklistService
    {
        /// <summary>
        /// All reads and writes go through this unit of work, and writes are stored only at its
        /// Commit.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public NewHireOnboardingChecklistService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<NewHireOnboardingChecksDto> GetById(int id)
        {
            // A missing code does not throw here, unlike Remove: FirstOrDefaultAsync yields null,
            // and that null is what gets mapped.
            var model = await _unitOfWork.NewHireOnboardingChecklistRepo.GetAllQueryable().AsNoTracking()
                .FirstOrDefaultAsync(x => x.NewHireOnboardingChecklistCode == id);
            return _mapper.Map<NewHireOnboardingChecksDto>(model);
        }

        public async Task<List<NewHireOnboardingChecksDto>> GetChecklistByNewHireRequestCode(int newHireRequestCode)
        {
            // Returns an empty list when the request has no checks.
            var list = await _unitOfWork.NewHireOnboardingChecklistRepo.GetAllQueryable().AsNoTracking()
                .Where(x => x.NewHireRequestCode == newHireRequestCode).ToListAsync();
            return _mapper.Map<List<NewHireOnboardingChecksDto>>(list);
        }

        /// <summary>
        /// Stores the checklist of the new hire request: a check with code 0 is added, a stored
        /// one is edited, and a stored check missing from the list is removed. When id is given it
        /// names the request. Returns the request code.
        /// </summary>
        public async Task<int> Save(NewHireOnboardingChecklistDto model, int id = 0)
        {
            // Set before any repository call so that the writes below carry the caller's log data.
            _unitOfWork.LogData = this.LogData;

            // Example: id 0 with model.NewHireRequestCode 7 saves under 7, while id 9 saves under
            // 9 whatever the model holds.
            int newHireRequestCode = id == 0 ? model.NewHireRequestCode : id;
            // The audit user falls back to 0 when no LogData was given.
            int actionBy = this.LogData?.ActionBy ?? 0;
            // A null Checks list counts as empty, which removes every stored check of the request.
            var checks = model.Checks ?? new List<NewHireOnboardingChecksDto>();

            // Loaded with tracking, unlike the reads, so the field changes made below on these
            // entities are saved by Commit.
            var stored = await _unitOfWork.NewHireOnboardingChecklistRepo.GetAllQueryable()
                .Where(x => x.NewHireRequestCode == newHireRequestCode).ToListAsync();
            var keptCodes = checks.Select(c => c.NewHireOnboardingChecklistCode).ToList();
            // Stored checks whose code is absent from the incoming list are removed. Example:
            // stored 3, 4 and 5 with incoming 3 and 0 removes 4 and 5, edits 3 and adds the check
            // with code 0.
            _unitOfWork.NewHireOnboardingChecklistRepo.RemoveRange(stored.Where(x => !keptCodes.Contains(x.NewHireOnboardingChecklistCode)).ToList());

            foreach (var check in checks)
            {
                var original = stored.FirstOrDefault(x => x.NewHireOnboardingChecklistCode == check.NewHireOnboardingChecklistCode);
                // Any incoming code not found among this request's stored checks, not only 0, is
                // treated as new. Its code is reset to 0 and it is tied to this request, so a code
                // that belongs to another request yields a new row instead of moving that row.
                if (original == null)
                {
                    var entity = _mapper.Map<NewHireOnboardingChecklist>(check);
                    entity.NewHireOnboardingChecklistCode = 0;
                    entity.NewHireRequestCode = newHireRequestCode;
                    entity.Audit = new CreateModify { CreatedBy = actionBy, CreationDate = DateTime.Now };
                    _unitOfWork.NewHireOnboardingChecklistRepo.Add(entity);
                }
                else
                {
                    // Only the type, the checked flag and the notes are copied, so the owning
                    // request and the creation audit stay as stored. Duplicate incoming codes edit
                    // the same entity, and the last one wins.
                    original.OnboardingChecklistTypeCode = check.OnboardingChecklistTypeCode;
                    original.IsChecked = check.IsChecked;
                    original.Notes = check.Notes;
                    // Rows stored without audit data get an audit object here, so the modification
                    // fields below always have an object to write into.
                    original.Audit ??= new CreateModify { CreatedBy = actionBy, CreationDate = DateTime.Now };
                    original.Audit.ModifiedBy = actionBy;
                    original.Audit.ModificationDate = DateTime.Now;
                }
            }

            // One Commit covers the removals, additions and edits together. The method returns the
            // request code, not Commit's result.
            _unitOfWork.Commit();
            return newHireRequestCode;
        }

        /// <summary>
        /// The new hire requests the acting user filed that have a checklist, each with how many
        /// of its checks are done.
        /// </summary>
        public PagingResult<NewHireOnboardingChecklistGridDto> GetAllSearch(QuickSearchDto search, int actionBy)
        {
            // The language is read once, outside the query, to pick which name column fills
            // NewHireName.
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            // Only checks whose request was created by actionBy are listed.
            var allData = _unitOfWork.NewHireOnboardingChecklistRepo.GetAllQueryable().AsNoTracking()
                .Where(x => x.NewHireRequestCodeNavigation.CreatedBy == actionBy);

            // Quick search applies only when the flag is set and the text is not empty. It matches
            // either name or the request code as text, so the text 12 matches requests 12 and 312.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.NewHireRequestCodeNavigation.Name.Contains(search.SrchQuickSearch)
                || x.NewHireRequestCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
                || x.NewHireRequestCode.ToString().Contains(search.SrchQuickSearch));
            }

            // Grouping on the request code together with its name, Arabic name and hiring date
            // gives one row per request. Example: five checks of which three are ticked give
            // ChecksCount 5 and CheckedCount 3. ToPagingResult applies paging last.
            return allData.GroupBy(x => new { x.NewHireRequestCode, x.NewHireRequestCodeNavigation.Name, x.NewHireRequestCodeNavigation.Arabic_Name, x.NewHireRequestCodeNavigation.HiringDate })
                .Select(g => new NewHireOnboardingChecklistGridDto
                {
                    NewHireRequestCode = g.Key.NewHireRequestCode,
                    NewHireName = arabic ? g.Key.Arabic_Name : g.Key.Name,
                    HiringDate = g.Key.HiringDate,
                    ChecksCount = g.Count(),
                    CheckedCount = g.Count(x => x.IsChecked)
                }).ToPagingResult(search.PagingRequest);
        }

        public async Task<int> Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // An unknown code throws CustomException with MsgNoData instead of returning 0.
            var entity = await _unitOfWork.NewHireOnboardingChecklistRepo.GetAllQueryable()
                .FirstOrDefaultAsync(x => x.NewHireOnboardingChecklistCode == id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.NewHireOnboardingChecklistRepo.Remove(entity);
            // Returns Commit's result, unlike Save, which returns the request code.
            return _unitOfWork.Commit();
        }
    }
}
