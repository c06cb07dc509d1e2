/*
 * Maintains the lookup of co- and extra-curricular locations through
 * AcademicCoExtraCurricularLocationRepo, mapping between Academic_CoExtraCurricularLocation
 * entities and AcademicCoExtraCurricularLocationDto. Reads throw CustomException when a row is
 * missing. Save and Remove set the unit of work's LogData from this service's property, then stage
 * one change and return Commit's result.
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
    public class AcademicCoExtraCurricularLocationAppService : IAcademicCoExtraCurricularLocationAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicCoExtraCurricularLocationAppService(IUnitOfWork unitOfWork
                                                           , IMapper mapper
        )
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        public AcademicCoExtraCurricularLocationDto GetById(int id)
        {
            var academicCoExtraCurricularLocation = _unitOfWork.AcademicCoExtraCurricularLocationRepo.GetById(id);

            if (academicCoExtraCurricularLocation != null)
            {
                return _mapper.Map<AcademicCoExtraCurricularLocationDto>(academicCoExtraCurricularLocation);
            }

            // The method returns only when a row is found, so callers never get null. A missing id
            // raises the location-not-found message.
            throw new CustomException(AcademicCommonRes.AcademicCoExtraCurricularLocationNotExist);
        }

        public IList<AcademicCoExtraCurricularLocationDto> GetAll()
        {
            var listAcademicCoExtraCurricularLocation = _unitOfWork.AcademicCoExtraCurricularLocationRepo.GetAll();
            return _mapper.Map<IList<AcademicCoExtraCurricularLocationDto>>(listAcademicCoExtraCurricularLocation);
        }

        public int Save(AcademicCoExtraCurricularLocationDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            // With id 0 the mapped entity is added. With any other id, that value overwrites
            // CoExtraCurricularLocationCode and the row is edited; for example, Save(dto, 12)
            // updates location 12.
            var entity = _mapper.Map<AcademicCoExtraCurricularLocationDto, DAL.Workflow.Entities.Academic.Academic_CoExtraCurricularLocation>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicCoExtraCurricularLocationRepo.Add(entity);
            }
            else
            {
                entity.CoExtraCurricularLocationCode = id;
                _unitOfWork.AcademicCoExtraCurricularLocationRepo.Edit(entity);
            }

            var result = _unitOfWork.Commit();
            // The key is copied from the entity after Commit, so the caller's model carries the
            // entity's code once it is saved.
            model.CoExtraCurricularLocationCode = entity.CoExtraCurricularLocationCode;

            return result;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // The lookup comes first, so an unknown id fails with CustomException before any
            // removal is staged.
            var entity = _unitOfWork.AcademicCoExtraCurricularLocationRepo.GetById(id);

            if (entity == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicCoExtraCurricularLocationNotExist);
            }

            _unitOfWork.AcademicCoExtraCurricularLocationRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

    }
}
