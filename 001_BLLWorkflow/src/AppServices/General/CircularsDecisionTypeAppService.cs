/*
 * Maintains circular and decision types. Reads map untracked entities to DTOs. Save adds or edits
 * depending on the id, and Remove deletes, both after copying the controller's log data onto the
 * unit of work and committing once.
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
    public class CircularsDecisionTypeAppService : ICircularsDecisionTypeAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public CircularsDecisionTypeAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public CircularsDecisionTypeDto GetById(int id)
        {
            return _mapper.Map<CircularsDecisionTypeDto>(_unitOfWork.CircularsDecisionTypeRepo.GetById(id));
        }

        public IList<CircularsDecisionTypeDto> GetAll()
        {
            // All types are returned untracked and mapped, with no language choice and no
            // ordering.
            return _mapper.Map<List<CircularsDecisionTypeDto>>(_unitOfWork.CircularsDecisionTypeRepo.GetAllQueryable().AsNoTracking().ToList());
        }

        public List<CircularsDecisionTypeDto> GetAllSearch(QuickSearchDto search)
        {
            var allData = _unitOfWork.CircularsDecisionTypeRepo.GetAllQueryable().AsNoTracking();

            // The name filter applies only when quick search is on and its text is non-empty. In
            // every other case all types are returned.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.Name.Contains(search.SrchQuickSearch)
                || x.Arabic_Name.Contains(search.SrchQuickSearch));
            }

            return _mapper.Map<List<CircularsDecisionTypeDto>>(allData.ToList());
        }

        /// <summary>
        /// An id of 0 adds a new type; any other id edits it. Returns the type's code.
        /// </summary>
        public int Save(CircularsDecisionTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<CircularsDecisionType>(model);
            // The id parameter, not the model, decides the code. For example, a model carrying
            // code 7 saved with id 0 is added as a new type.
            entity.CircularsDecisionTypeCode = id;

            if (id == 0)
            {
                _unitOfWork.CircularsDecisionTypeRepo.Add(entity);
            }
            else
            {
                // An unknown id throws the no-data message before anything is staged.
                if (_unitOfWork.CircularsDecisionTypeRepo.GetById(id) == null)
                    throw new CustomException(CommonRes.MsgNoData);
                // The edit gets both the id and the mapped entity, whose code was just set to that
                // id.
                _unitOfWork.CircularsDecisionTypeRepo.Edit(id, entity);
            }

            _unitOfWork.Commit();
            // For an add, the code is read after Commit. For an edit, it is the id that was passed
            // in.
            return entity.CircularsDecisionTypeCode;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // An unknown id throws the no-data message. Commit's result is returned.
            var entity = _unitOfWork.CircularsDecisionTypeRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.CircularsDecisionTypeRepo.Remove(entity);
            return _unitOfWork.Commit();
        }
    }
}
