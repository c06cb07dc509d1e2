/*
 * Provides create, read, update and delete operations for academic thesis types. It maps
 * AcademicThesisTypeDto to the Academic_ThesisType entity with AutoMapper and sends every read and
 * write through the unit of work's thesis-type repository. Writes set LogData on the unit of work,
 * stage a single add, edit or remove, and return the result of one Commit.
 */
using System.Collections.Generic;
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.Academic;
using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.AcademicResource;
using SharedKernel.Global;
using ISendMailData = BLL.Workflow._IAppServices.ISendMailData;
#region NameSpace
using System.Collections.Immutable;
using System.Linq.Expressions;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;

// ReSharper disable once CheckNamespace
#endregion

namespace BLL.Workflow.AppServices.Academic
{
    public class AcademicThesisTypeAppService : IAcademicThesisTypeAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public AcademicThesisTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Throws CustomException rather than returning null when the thesis type is absent.
        /// </summary>
        public AcademicThesisTypeDto GetById(int id)
        {
            var model = _unitOfWork.AcademicThesisTypeRepo.GetById(id);
            if (model != null)
            {
                return _mapper.Map<AcademicThesisTypeDto>(model);
            }
            throw new CustomException(AcademicCommonRes.AcademicThesisTypeNotExist);
        }

        public IList<AcademicThesisTypeDto> GetAll()
        {
            var model = _unitOfWork.AcademicThesisTypeRepo.GetAll();
            return _mapper.Map<IList<AcademicThesisTypeDto>>(model);
        }

        /// <summary>
        /// id 0 stages an insert. A non-zero id is forced into ThesisTypeCode, so the edit always
        /// targets id regardless of the code inside the DTO.
        /// </summary>
        public int Save(AcademicThesisTypeDto model, int id = 0)
        {

            _unitOfWork.LogData = LogData;

            var academicThesisType = _mapper.Map<AcademicThesisTypeDto, DAL.Workflow.Entities.Academic.Academic_ThesisType>(model);

            if (id == 0)
            {
                _unitOfWork.AcademicThesisTypeRepo.Add(academicThesisType);
            }
            else
            {
                academicThesisType.ThesisTypeCode = id;

                _unitOfWork.AcademicThesisTypeRepo.Edit(academicThesisType);
            }

            var result = _unitOfWork.Commit();

            // Taken from the entity after Commit, so the caller's DTO sees the code the saved
            // record holds.
            model.ThesisTypeCode = academicThesisType.ThesisTypeCode;

            return result;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            // The lookup guards the removal: a missing record throws CustomException and nothing
            // is staged or committed.
            var model = _unitOfWork.AcademicThesisTypeRepo.GetById(id);

            if (model == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicThesisTypeNotExist);
            }

            _unitOfWork.AcademicThesisTypeRepo.Remove(model);

            return _unitOfWork.Commit();
        }
    }
}
