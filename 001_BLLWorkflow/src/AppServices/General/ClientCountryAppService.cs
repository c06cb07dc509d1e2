/*
 * Reads, searches, saves and removes client countries through the unit of work's
 * ClientCountryRepo, mapping between entities and ClientCountryDto with AutoMapper. Reads use
 * no-tracking queries, and the paged search projects straight into DTOs, so only four columns are
 * selected. Writes follow one order: copy LogData onto the unit of work, stage the change through
 * the repository, then Commit once. The caller must therefore set LogData before Save or Remove
 * for the acting user to be recorded. A missing row on edit or remove raises CustomException with
 * the no-data message.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using DAL.Workflow.Entities;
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
    public class ClientCountryAppService : IClientCountryAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public ClientCountryAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public ClientCountryDto GetById(int id)
        {
            // No existence check is made here, unlike Save and Remove.
            return _mapper.Map<ClientCountryDto>(_unitOfWork.ClientCountryRepo.GetById(id));
        }

        public IList<ClientCountryDto> GetAllList()
        {
            return _mapper.Map<List<ClientCountryDto>>(_unitOfWork.ClientCountryRepo.GetAllQueryable().AsNoTracking().ToList());
        }

        public PagingResult<ClientCountryDto> GetAllSearch(QuickSearchDto search)
        {
            var allData = _unitOfWork.ClientCountryRepo.GetAllQueryable().AsNoTracking();

            // The filter applies only when quick search is switched on and the text is non-empty;
            // otherwise every country is paged. A match in the code, the English name or the
            // Arabic name keeps the row.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.CountryCode.Contains(search.SrchQuickSearch)
                || x.Name.Contains(search.SrchQuickSearch)
                || x.Arabic_Name.Contains(search.SrchQuickSearch));
            }

            // The projection comes before paging, so the paging extension works on the projected
            // query; page settings come from search.PagingRequest.
            return allData.Select(x => new ClientCountryDto
            {
                ClientCountryCode = x.ClientCountryCode,
                CountryCode = x.CountryCode,
                Name = x.Name,
                Arabic_Name = x.Arabic_Name
            }).ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// An id of 0 adds a new country; any other id edits it.
        /// </summary>
        public void Save(ClientCountryDto model, int id = 0)
        {
            // Copied before any repository call so the unit of work holds the caller's log data
            // when Commit runs.
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<ClientCountry>(model);
            // The id argument, not any key carried in the model, decides the key.
            entity.ClientCountryCode = id;
            // On add, ModifiedBy and ModificationDate stay null; on edit both are set. CreatedBy
            // falls back to 0 when there is no LogData.
            entity.Audit = new CreateModify
            {
                CreatedBy = this.LogData?.ActionBy ?? 0,
                CreationDate = DateTime.Now,
                ModifiedBy = id == 0 ? null : this.LogData?.ActionBy,
                ModificationDate = id == 0 ? null : DateTime.Now
            };

            if (id == 0)
            {
                _unitOfWork.ClientCountryRepo.Add(entity);
            }
            else
            {
                // A missing id raises CustomException before Edit is called, so nothing is staged
                // for it.
                if (_unitOfWork.ClientCountryRepo.GetById(id) == null)
                    throw new CustomException(CommonRes.MsgNoData);
                _unitOfWork.ClientCountryRepo.Edit(id, entity);
            }

            _unitOfWork.Commit();
        }

        public void Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // An unknown id throws the same no-data error as Save.
            var entity = _unitOfWork.ClientCountryRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.ClientCountryRepo.Remove(entity);
            _unitOfWork.Commit();
        }
    }
}
