/*
 * Manages finger-area regions through the shared unit of work. Searches and reads map untracked
 * entities to models. Add, edit and delete each copy the controller's log data onto the unit of
 * work, stage their changes in the region repository and commit once. Delete also removes the
 * region's points in that same commit.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class FingerAreaRegionAppService : IFingerAreaRegionAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public FingerAreaRegionAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Quick search matches the text in either name; otherwise the name filters that are
        /// given apply.
        /// </summary>
        public List<FingerAreaRegionModel> GetAll(FingerAreaProjectsSerchModel searchModel)
        {
            // The query is untracked because the rows are only read and mapped, never changed.
            var query = _unitOfWork.FingerAreaRegionRepo.GetAllQueryable().AsNoTracking();

            // In quick-search mode the two name filters are ignored. If the quick text is null or
            // empty, every region is returned: for example, IsQuickSearch true with empty text
            // lists all regions.
            if (searchModel.IsQuickSearch)
            {
                if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
                    query = query.Where(r => r.Name.Contains(searchModel.SrchQuickSearch) || r.Arabic_Name.Contains(searchModel.SrchQuickSearch));
            }
            else
            {
                // Each given filter adds its own Where, so a name filter and an Arabic-name filter
                // must both match.
                if (!string.IsNullOrEmpty(searchModel.SrchName))
                    query = query.Where(r => r.Name.Contains(searchModel.SrchName));
                if (!string.IsNullOrEmpty(searchModel.SrchArabicName))
                    query = query.Where(r => r.Arabic_Name.Contains(searchModel.SrchArabicName));
            }

            // The query runs here, once, and the entities are then mapped to models.
            return _mapper.Map<List<FingerAreaRegionModel>>(query.ToList());
        }

        public FingerAreaRegionModel GetById(int id)
        {
            return _mapper.Map<FingerAreaRegionModel>(_unitOfWork.FingerAreaRegionRepo.GetById(id));
        }

        /// <summary>
        /// Returns the new region's code.
        /// </summary>
        public int Add(FingerAreaRegionModel model)
        {
            // The log data goes onto the shared unit of work before any change is staged, so the
            // commit in this call carries this request's log data.
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<FingerAreaRegion>(model);
            // A code sent in the model is cleared so it is not used for the new row. The code is
            // read back from the entity after Commit.
            entity.FingerAreaRegionCode = 0;
            _unitOfWork.FingerAreaRegionRepo.Add(entity);

            _unitOfWork.Commit();
            return entity.FingerAreaRegionCode;
        }

        public int Edit(FingerAreaRegionModel model)
        {
            _unitOfWork.LogData = this.LogData;

            // The lookup only guards against a missing code and throws the no-data message. The
            // freshly mapped model, not the loaded row, is what goes to Edit.
            if (_unitOfWork.FingerAreaRegionRepo.GetById(model.FingerAreaRegionCode) == null)
                throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.FingerAreaRegionRepo.Edit(_mapper.Map<FingerAreaRegion>(model));
            _unitOfWork.Commit();
            return model.FingerAreaRegionCode;
        }

        /// <summary>
        /// Removes the region with its points; returns the number of rows removed.
        /// </summary>
        public int Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // The points are included so they are loaded with the region and can be removed in the
            // same commit. A missing code throws the no-data message.
            var entity = _unitOfWork.FingerAreaRegionRepo.GetAllQueryable().Include(r => r.FingerAreaRegionPoints)
                .FirstOrDefault(r => r.FingerAreaRegionCode == id) ?? throw new CustomException(CommonRes.MsgNoData);

            // The points are copied to a list before removal, and they are staged ahead of the
            // region itself.
            _unitOfWork.FingerAreaRegionRepo.RemoveRange(entity.FingerAreaRegionPoints.ToList());
            _unitOfWork.FingerAreaRegionRepo.Remove(entity);
            // Commit's result is returned as the count of removed rows, for example four for a
            // region with three points.
            return _unitOfWork.Commit();
        }
    }
}
