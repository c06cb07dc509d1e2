/*
 * Provides lookup and maintenance for academic beneficiary types through the unit of work's
 * AcademicBeneficiaryTypeRepo. AutoMapper converts between Academic_BeneficiaryType entities and
 * AcademicBeneficiaryTypeDto. Save and Remove first pass the caller-set LogData to the unit of
 * work, then stage a single change and return the value of Commit.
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
    public class AcademicBeneficiaryTypeAppService : IAcademicBeneficiaryTypeAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AcademicBeneficiaryTypeAppService(IUnitOfWork unitOfWork
                                                 , IMapper mapper
        )
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        public AcademicBeneficiaryTypeDto GetById(int id)
        {
            var academicBeneficiaryType = _unitOfWork.AcademicBeneficiaryTypeRepo.GetById(id);

            if (academicBeneficiaryType != null)
            {
                return _mapper.Map<AcademicBeneficiaryTypeDto>(academicBeneficiaryType);
            }

            // An absent row raises CustomException with the beneficiary-type message. GetAll, by
            // contrast, maps whatever list the repository returns.
            throw new CustomException(AcademicCommonRes.AcademicBeneficiaryTypeNotExist);
        }

        public IList<AcademicBeneficiaryTypeDto> GetAll()
        {
            var listAcademicBeneficiaryType = _unitOfWork.AcademicBeneficiaryTypeRepo.GetAll();
            return _mapper.Map<IList<AcademicBeneficiaryTypeDto>>(listAcademicBeneficiaryType);
        }

        public int Save(AcademicBeneficiaryTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            // An id of 0 means insert. Any other id replaces BeneficiaryTypeCode on the mapped
            // entity before Edit, so the key in the model is ignored. For example, Save(dto, 3)
            // edits row 3.
            var entity = _mapper.Map<AcademicBeneficiaryTypeDto, DAL.Workflow.Entities.Academic.Academic_BeneficiaryType>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicBeneficiaryTypeRepo.Add(entity);
            }
            else
            {
                entity.BeneficiaryTypeCode = id;
                _unitOfWork.AcademicBeneficiaryTypeRepo.Edit(entity);
            }

            var result = _unitOfWork.Commit();
            // Copying the entity's key back after Commit lets the caller read the code of a newly
            // added type from its own model.
            model.BeneficiaryTypeCode = entity.BeneficiaryTypeCode;

            return result;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // The lookup comes first, so an unknown id raises CustomException instead of reaching
            // the delete.
            var entity = _unitOfWork.AcademicBeneficiaryTypeRepo.GetById(id);

            if (entity == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicBeneficiaryTypeNotExist);
            }

            _unitOfWork.AcademicBeneficiaryTypeRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

    }
}
