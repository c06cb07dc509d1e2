/*
 * Provides lookup and maintenance for academic award types over the unit of work's
 * AcademicAwardTypeRepo, mapping entities to AcademicAwardTypeDto and back. Save and Remove first
 * copy the LogData property onto the unit of work. Each then stages one change and returns the
 * result of its own Commit.
 */
using System.Collections.Generic;
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.Academic;
using DAL.Workflow;
using Models.Workflow;
using DALTATO.Exceptions;
using BLL.Workflow._IAppServices;
using Models.Workflow.AcademicResource;

namespace BLL.Workflow.AppServices.Academic
{
    public class AcademicAwardTypeAppService : IAcademicAwardTypeAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicAwardTypeAppService(IUnitOfWork unitOfWork
                                           , IMapper mapper
        )
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        public AcademicAwardTypeDto GetById(int id)
        {
            var academicAwardType = _unitOfWork.AcademicAwardTypeRepo.GetById(id);

            if (academicAwardType != null)
            {
                return _mapper.Map<AcademicAwardTypeDto>(academicAwardType);
            }

            // A missing id raises CustomException with the award-type message instead of returning
            // null.
            throw new CustomException(AcademicCommonRes.AcademicAwardTypeNotExist);
        }

        public IList<AcademicAwardTypeDto> GetAll()
        {
            var listAcademicAwardType = _unitOfWork.AcademicAwardTypeRepo.GetAll();
            return _mapper.Map<IList<AcademicAwardTypeDto>>(listAcademicAwardType);
        }

        public int Save(AcademicAwardTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            // id selects the operation: 0 adds a new row, and any other value overwrites the
            // mapped key and edits. For example, Save(model, 7) edits type 7 whatever
            // AwardTypeCode the model held.
            var entity = _mapper.Map<AcademicAwardTypeDto, DAL.Workflow.Entities.Academic.Academic_AwardType>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicAwardTypeRepo.Add(entity);
            }
            else
            {
                entity.AwardTypeCode = id;
                _unitOfWork.AcademicAwardTypeRepo.Edit(entity);
            }

            var result = _unitOfWork.Commit();
            // After Commit the entity's key is copied back into the model, so the caller of an add
            // can read the key the entity then holds.
            model.AwardTypeCode = entity.AwardTypeCode;

            return result;
        }

        public int Remove(int id)
        {
            // An unknown id throws before anything is staged.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.AcademicAwardTypeRepo.GetById(id);

            if (entity == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicAwardTypeNotExist);
            }

            _unitOfWork.AcademicAwardTypeRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

    }
}
