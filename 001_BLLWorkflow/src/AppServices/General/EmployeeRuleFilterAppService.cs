/*
 * Manages employee rule filters, each a header with English and Arabic names, an active flag and a
 * list of detail rows. GetById includes the details. GetAll and the quick search return mapped
 * headers only and load every match into a list. Save and Remove keep the details in step with the
 * header by hand: existing details are removed through EmployeeRuleFilterDetailRepo before the
 * header is edited or removed, all within one Commit. The drop-down method returns only active
 * filters, named in the current language.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.General
{
    public class EmployeeRuleFilterAppService : IEmployeeRuleFilterAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public EmployeeRuleFilterAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The filter with its details.
        /// </summary>
        public EmployeeRuleFilterDto GetById(int id)
        {
            var model = _unitOfWork.EmployeeRuleFilterRepo.GetAllQueryable().Include(x => x.EmployeeRuleFilterDetails).AsNoTracking()
                .FirstOrDefault(x => x.EmployeeRuleFilterCode == id);
            return _mapper.Map<EmployeeRuleFilterDto>(model);
        }

        public IList<EmployeeRuleFilterDto> GetAll()
        {
            return _mapper.Map<List<EmployeeRuleFilterDto>>(_unitOfWork.EmployeeRuleFilterRepo.GetAllQueryable().AsNoTracking().ToList());
        }

        public List<EmployeeRuleFilterDto> GetAllSearch(QuickSearchDto search)
        {
            var allData = _unitOfWork.EmployeeRuleFilterRepo.GetAllQueryable().AsNoTracking();

            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.Name.Contains(search.SrchQuickSearch)
                || x.Arabic_Name.Contains(search.SrchQuickSearch));
            }

            // The whole filtered set is loaded and mapped; there is no paging here.
            return _mapper.Map<List<EmployeeRuleFilterDto>>(allData.ToList());
        }

        /// <summary>
        /// An id of 0 adds a new filter; any other id edits it and replaces its details with the
        /// given ones. Returns the filter's code.
        /// </summary>
        public int Save(EmployeeRuleFilterDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<EmployeeRuleFilter>(model);
            entity.EmployeeRuleFilterCode = id;
            // Each detail is reset to key 0 and tied to the header id, so none keeps an incoming
            // key; on add both values are 0.
            foreach (var detail in entity.EmployeeRuleFilterDetails)
            {
                detail.EmployeeRuleFilterDetailCode = 0;
                detail.EmployeeRuleFilterCode = id;
            }

            if (id == 0)
            {
                _unitOfWork.EmployeeRuleFilterRepo.Add(entity);
            }
            else
            {
                // The original is loaded with its details because those details are removed next;
                // an unknown id throws before anything is staged.
                var original = _unitOfWork.EmployeeRuleFilterRepo.GetAllQueryable().Include(x => x.EmployeeRuleFilterDetails)
                    .FirstOrDefault(x => x.EmployeeRuleFilterCode == id) ?? throw new CustomException(CommonRes.MsgNoData);

                // Old details are removed and the given ones added before the header edit, so the
                // filter ends up with only the given details. For example, stored A and B with
                // given B2 and C leave B2 and C.
                _unitOfWork.EmployeeRuleFilterDetailRepo.RemoveRange(original.EmployeeRuleFilterDetails.ToList());
                _unitOfWork.EmployeeRuleFilterDetailRepo.AddRange(entity.EmployeeRuleFilterDetails.ToList());
                _unitOfWork.EmployeeRuleFilterRepo.Edit(id, entity);
            }

            _unitOfWork.Commit();
            // Read after Commit, so on add it is the key the insert left on the entity; on edit it
            // is the id passed in.
            return entity.EmployeeRuleFilterCode;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _unitOfWork.EmployeeRuleFilterRepo.GetAllQueryable().Include(x => x.EmployeeRuleFilterDetails)
                .FirstOrDefault(x => x.EmployeeRuleFilterCode == id) ?? throw new CustomException(CommonRes.MsgNoData);

            // Details are removed first so none is left pointing at the removed header.
            _unitOfWork.EmployeeRuleFilterDetailRepo.RemoveRange(entity.EmployeeRuleFilterDetails.ToList());
            _unitOfWork.EmployeeRuleFilterRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// The active filters, named in the current language.
        /// </summary>
        public IList<EmployeeRuleFilterDto> GetEmployeeRuleFilterDropDown()
        {
            // The language is read once, outside the query, so every row takes its name from the
            // same column.
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            return _unitOfWork.EmployeeRuleFilterRepo.GetAllQueryable().AsNoTracking().Where(x => x.IsActive)
                .Select(x => new EmployeeRuleFilterDto
                {
                    EmployeeRuleFilterCode = x.EmployeeRuleFilterCode,
                    Name = arabic ? x.Arabic_Name : x.Name
                }).ToList();
        }
    }
}
