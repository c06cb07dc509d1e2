/*
 * Maintains contracts and their links to finger area projects. Reads are untracked and mapped to
 * DTOs. Save and SaveProjectContracts each take a whole list and work out what to add, edit or
 * remove against the stored rows. Both copy LogData onto the unit of work first and commit once at
 * the end.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class ContractConfigurationAppService : IContractConfigurationAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public ContractConfigurationAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<ContractDto> GetAll()
        {
            return _mapper.Map<List<ContractDto>>(_unitOfWork.ContractRepo.GetAllQueryable().AsNoTracking().ToList());
        }

        /// <summary>
        /// The list is the whole table as the user left it: a row with code 0 is added, a stored
        /// row is edited, and a stored row missing from the list is removed with its project links.
        /// </summary>
        public void Save(List<ContractDto> contractList, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = this.LogData;

            // Stored contracts are loaded once and serve both to find removed rows and to find
            // each edited row's original.
            var stored = _unitOfWork.ContractRepo.GetAll().ToList();
            // An empty list removes every stored contract and its project links.
            var keptCodes = contractList.Select(x => x.ContractCode).ToList();
            // Example: stored codes 1, 2 and 3 with a list holding 0, 2 and 3 remove contract 1,
            // edit 2 and 3, and add one new contract.
            var removed = stored.Where(x => !keptCodes.Contains(x.ContractCode)).ToList();
            var removedCodes = removed.Select(x => x.ContractCode).ToList();

            // The project links of removed contracts go in the same commit, so no link is left
            // pointing at a removed contract.
            _unitOfWork.ProjectContractRepo.RemoveRange(_unitOfWork.ProjectContractRepo.Find(p => removedCodes.Contains(p.ContractCode)).ToList());
            _unitOfWork.ContractRepo.RemoveRange(removed);

            foreach (var dto in contractList)
            {
                var entity = _mapper.Map<Contract>(dto);
                var original = stored.FirstOrDefault(x => x.ContractCode == dto.ContractCode);

                // A code that is 0 or not stored, such as 7 when only 1 to 3 exist, is reset to 0
                // and inserted as a new row.
                if (dto.ContractCode == 0 || original == null)
                {
                    entity.ContractCode = 0;
                    entity.Audit = new CreateModify { CreatedBy = actionBy, CreationDate = actionDate };
                    _unitOfWork.ContractRepo.Add(entity);
                }
                else
                {
                    // The mapped values go through Edit, while the audit is stamped on the tracked
                    // original. Its creator stays, and when it had no audit the creation is filled
                    // with this action too.
                    _unitOfWork.ContractRepo.Edit(entity.ContractCode, entity);
                    original.Audit ??= new CreateModify { CreatedBy = actionBy, CreationDate = actionDate };
                    original.Audit.ModifiedBy = actionBy;
                    original.Audit.ModificationDate = actionDate;
                }
            }

            _unitOfWork.Commit();
        }

        /// <summary>
        /// The projects the contract is linked to, named in the current language.
        /// </summary>
        public IList<ProjectContractDto> GetProjectContractByContractCode(int contractCode)
        {
            // The language is read once for the whole projection.
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            // All projects are loaded once and keyed by code; ToDictionary throws if a code
            // repeats.
            var projects = _unitOfWork.FingerAreaProjectRepo.GetAll().ToDictionary(p => p.FingerAreaProjectsCode);

            // A link whose project is not found gets a null ProjectName.
            return _unitOfWork.ProjectContractRepo.Find(p => p.ContractCode == contractCode)
                .Select(p => new ProjectContractDto
                {
                    ProjectContractCode = p.ProjectContractCode,
                    ContractCode = p.ContractCode,
                    FingerAreaProjectsCode = p.FingerAreaProjectsCode,
                    ProjectName = projects.TryGetValue(p.FingerAreaProjectsCode, out var project) ? (arabic ? project.ArabicName : project.Name) : null
                }).ToList();
        }

        /// <summary>
        /// The list replaces the project links of every contract it names.
        /// </summary>
        public void SaveProjectContracts(List<ProjectContractDto> projectContractList)
        {
            _unitOfWork.LogData = this.LogData;

            // Only contracts named in the list lose their links, so other contracts are untouched
            // and a contract cannot be emptied of links by this call.
            var contractCodes = projectContractList.Select(p => p.ContractCode).Distinct().ToList();
            _unitOfWork.ProjectContractRepo.RemoveRange(_unitOfWork.ProjectContractRepo.Find(p => contractCodes.Contains(p.ContractCode)).ToList());

            var entities = _mapper.Map<List<ProjectContract>>(projectContractList);
            // Codes are reset to 0 so every link is inserted as a new row.
            entities.ForEach(p => p.ProjectContractCode = 0);
            _unitOfWork.ProjectContractRepo.AddRange(entities);

            _unitOfWork.Commit();
        }
    }
}
