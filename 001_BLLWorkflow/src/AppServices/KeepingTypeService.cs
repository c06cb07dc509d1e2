/*
 * Reads, searches, saves and removes keeping types through KeepingTypeRepo, mapping with
 * AutoMapper. GetAll serves lists: it returns only active types, projected in the query, with the
 * name chosen by the current language. GetAllSearch loads and maps every quick-search match
 * without paging. Save and Remove copy LogData onto the unit of work, check existence on edit or
 * remove, stage the change and Commit once.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class KeepingTypeService : IKeepingTypeService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public KeepingTypeService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public KeepingTypeOutDto GetById(int id)
        {
            // No existence check is made here, unlike Save and Remove.
            var model = _unitOfWork.KeepingTypeRepo.GetById(id);
            return _mapper.Map<KeepingTypeOutDto>(model);
        }

        /// <summary>
        /// The active types for lists, named in the current language.
        /// </summary>
        public List<KeepingTypeListDto> GetAll()
        {
            // The active filter runs before the projection, so inactive types never reach the
            // list.
            return _unitOfWork.KeepingTypeRepo.GetAllQueryable().Where(x => x.IsActive).AsNoTracking()
                .Select(x => new KeepingTypeListDto
                {
                    KeepingTypeCode = x.KeepingTypeCode,
                    KeepingTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.Arabic_Name : x.Name
                }).ToList();
        }

        public List<KeepingTypeOutDto> GetAllSearch(QuickSearchDto search)
        {
            var allData = _unitOfWork.KeepingTypeRepo.GetAllQueryable().AsNoTracking();

            // Both the flag and non-empty text are needed; a match in either name keeps the row.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.Name.Contains(search.SrchQuickSearch)
                || x.Arabic_Name.Contains(search.SrchQuickSearch));
            }

            return _mapper.Map<List<KeepingTypeOutDto>>(allData.ToList());
        }

        /// <summary>
        /// An id of 0 adds a new type; any other id edits that type. Returns the type's code.
        /// </summary>
        public int Save(KeepingTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<KeepingType>(model);
            // The id argument overrides any code in the model; 0 marks an add.
            entity.KeepingTypeCode = id;

            if (id == 0)
            {
                _unitOfWork.KeepingTypeRepo.Add(entity);
            }
            else
            {
                // An unknown id throws CustomException before Edit is called.
                if (_unitOfWork.KeepingTypeRepo.GetById(id) == null)
                    throw new CustomException(CommonRes.MsgNoData);
                _unitOfWork.KeepingTypeRepo.Edit(id, entity);
            }

            _unitOfWork.Commit();
            // Read after Commit, so on add it holds the code the insert left on the entity; on
            // edit it is the id passed in.
            return entity.KeepingTypeCode;
        }

        public void Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // An unknown id throws the same no-data error as Save.
            var entity = _unitOfWork.KeepingTypeRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.KeepingTypeRepo.Remove(entity);
            _unitOfWork.Commit();
        }
    }
}
