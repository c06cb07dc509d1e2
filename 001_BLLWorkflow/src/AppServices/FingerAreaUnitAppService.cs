/*
 * Manages finger-area units. Add, edit and delete go through the unit repository, with the
 * controller's log data copied onto the unit of work before a single commit. Listing by project
 * goes through the finger-area repository, which returns models directly.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Models;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices
{
    public class FingerAreaUnitAppService : IFingerAreaUnitAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public FingerAreaUnitAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// No mapping happens here: the finger-area repository already returns unit models for the
        /// project code.
        /// </summary>
        public List<FingerAreaUnitModel> GetAllByProjectCode(int fingerAreaProjectCode)
        {
            return _unitOfWork.FingerAreaRepo.GetFingerAreaUnitByProjectCode(fingerAreaProjectCode);
        }

        /// <summary>
        /// Returns the new unit's code.
        /// </summary>
        public int Add(FingerAreaUnitModel model)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<FingerAreaUnit>(model);
            // A code sent in the model is cleared so it is not used for the new row. The new code
            // is read from the entity after Commit.
            entity.FingerAreaUnitCode = 0;
            _unitOfWork.FingerAreaUnitRepo.Add(entity);

            _unitOfWork.Commit();
            return entity.FingerAreaUnitCode;
        }

        public int Edit(FingerAreaUnitModel model)
        {
            _unitOfWork.LogData = this.LogData;

            // The existence check throws the no-data message for an unknown code. The mapped
            // model, not the loaded row, is then passed to Edit.
            if (_unitOfWork.FingerAreaUnitRepo.GetById(model.FingerAreaUnitCode) == null)
                throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.FingerAreaUnitRepo.Edit(_mapper.Map<FingerAreaUnit>(model));
            _unitOfWork.Commit();
            return model.FingerAreaUnitCode;
        }

        /// <summary>
        /// Returns the number of rows removed.
        /// </summary>
        public int Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // A missing unit throws the no-data message before anything is staged.
            var entity = _unitOfWork.FingerAreaUnitRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.FingerAreaUnitRepo.Remove(entity);
            return _unitOfWork.Commit();
        }
    }
}
