/*
 * Manages country configurations, each a header with a country code and name plus a list of
 * key/value detail settings. Reads use no tracking. GetById also includes the details, while the
 * list and the paged search return headers only. GetCountryConfigrationsByCountry flattens every
 * detail of a country into one row per setting. Save and Remove follow the same order as the
 * sibling services: hand LogData to the unit of work, check existence, stage the change through
 * CountryConfigrationRepo, then Commit once.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.General
{
    public class CountryConfigrationAppService : ICountryConfigrationAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public CountryConfigrationAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The configuration with its settings.
        /// </summary>
        public CountryConfigrationDto GetById(int id)
        {
            // FirstOrDefault gives null for an unknown id, and that value goes to the mapper
            // without a check.
            var model = _unitOfWork.CountryConfigrationRepo.GetAllQueryable().Include(x => x.CountryConfigrationDetails).AsNoTracking()
                .FirstOrDefault(x => x.CountryConfigrationId == id);
            return _mapper.Map<CountryConfigrationDto>(model);
        }

        public IList<CountryConfigrationDto> GetAllList()
        {
            return _mapper.Map<List<CountryConfigrationDto>>(_unitOfWork.CountryConfigrationRepo.GetAllQueryable().AsNoTracking().ToList());
        }

        public PagingResult<CountryConfigrationDto> GetAllSearch(QuickSearchDto search)
        {
            var allData = _unitOfWork.CountryConfigrationRepo.GetAllQueryable().AsNoTracking();

            // Both the flag and non-empty text are needed; only the code and the English name are
            // searched here.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.CountryCode.Contains(search.SrchQuickSearch)
                || x.Name.Contains(search.SrchQuickSearch));
            }

            return allData.Select(x => new CountryConfigrationDto
            {
                CountryConfigrationId = x.CountryConfigrationId,
                CountryCode = x.CountryCode,
                Name = x.Name
            }).ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// An id of 0 adds a new configuration; any other id edits it and replaces its settings
        /// with the given ones.
        /// </summary>
        public void Save(CountryConfigrationDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<CountryConfigration>(model);
            // The id argument overrides any key the model carries.
            entity.CountryConfigrationId = id;
            // No detail keeps an incoming key, and every detail points at the header id. For
            // example, details with ids 7 and 9 sent for header 3 are staged with id 0 and header
            // 3; on add both values are 0.
            foreach (var detail in entity.CountryConfigrationDetails)
            {
                detail.CountryConfigrationDetailId = 0;
                detail.CountryConfigrationId = id;
            }
            // Modified fields are set only when editing, and the creator is 0 when there is no
            // LogData.
            entity.Audit = new CreateModify
            {
                CreatedBy = this.LogData?.ActionBy ?? 0,
                CreationDate = DateTime.Now,
                ModifiedBy = id == 0 ? null : this.LogData?.ActionBy,
                ModificationDate = id == 0 ? null : DateTime.Now
            };

            if (id == 0)
            {
                _unitOfWork.CountryConfigrationRepo.Add(entity);
            }
            else
            {
                // Any tests existence without loading the header.
                if (!_unitOfWork.CountryConfigrationRepo.GetAllQueryable().Any(x => x.CountryConfigrationId == id))
                    throw new CustomException(CommonRes.MsgNoData);
                // EditCountryConfigration runs before Edit, and both run before the single Commit
                // below, so the header edit and its settings go out in the same commit.
                _unitOfWork.CountryConfigrationRepo.EditCountryConfigration(entity);
                _unitOfWork.CountryConfigrationRepo.Edit(id, entity);
            }

            _unitOfWork.Commit();
        }

        /// <summary>
        /// Every setting configured for the country.
        /// </summary>
        public List<CountryConfigrationCustomDto> GetCountryConfigrationsByCountry(string countryCode)
        {
            // SelectMany emits one row per detail, so a configuration with no details adds
            // nothing. The country code is matched by equality, not Contains. For example, two
            // configurations for one code with 2 and 3 settings give 5 rows.
            return _unitOfWork.CountryConfigrationRepo.GetAllQueryable().AsNoTracking()
                .Where(x => x.CountryCode == countryCode)
                .SelectMany(x => x.CountryConfigrationDetails, (x, d) => new CountryConfigrationCustomDto
                {
                    CountryConfigrationDetailId = d.CountryConfigrationDetailId,
                    CountryConfigrationId = x.CountryConfigrationId,
                    CountryCode = x.CountryCode,
                    ConfigrationKey = d.ConfigrationKey,
                    ConfigrationValue = d.ConfigrationValue
                }).ToList();
        }

        public void Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // Existence is tested up front so an unknown id raises CustomException; the delete
            // itself is left to RemoveCountryConfigration.
            if (!_unitOfWork.CountryConfigrationRepo.GetAllQueryable().Any(x => x.CountryConfigrationId == id))
                throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.CountryConfigrationRepo.RemoveCountryConfigration(id);
            _unitOfWork.Commit();
        }
    }
}
