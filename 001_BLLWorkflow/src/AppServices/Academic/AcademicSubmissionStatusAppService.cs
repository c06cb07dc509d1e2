/*
 * Provides create, read, update and delete operations for academic submission statuses. It
 * converts between AcademicSubmissionStatusDto and the Academic_SubmissionStatus entity with
 * AutoMapper and uses only the unit of work's submission-status repository. Each write passes
 * LogData to the unit of work, stages one change and returns the value of Commit.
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
    public class AcademicSubmissionStatusAppService : IAcademicSubmissionStatusAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public AcademicSubmissionStatusAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Maps the found entity to a DTO. A null lookup result throws CustomException with the
        /// submission-status message.
        /// </summary>
        public AcademicSubmissionStatusDto GetById(int id)
        {
             var model = _unitOfWork.AcademicSubmissionStatusRepo.GetById(id); 
             if (model != null)
             {
                 return _mapper.Map<AcademicSubmissionStatusDto>(model); 
             }
            throw new CustomException(AcademicCommonRes.AcademicSubmissionStatusNotExist);
        }

        public IList<AcademicSubmissionStatusDto> GetAll()
        {
            var model = _unitOfWork.AcademicSubmissionStatusRepo.GetAll();
            return _mapper.Map<IList<AcademicSubmissionStatusDto>>(model);
        }

        /// <summary>
        /// The id argument, not the DTO, decides the path: 0 adds a new entity, and any other value
        /// becomes SubmissionStatusCode on the entity being edited.
        /// </summary>
        public int Save(AcademicSubmissionStatusDto model, int id = 0)
        {
            
             // Assigned before mapping and staging so the commit below carries this service's log
             // data.
             _unitOfWork.LogData = LogData;

             var academicSubmissionStatus = _mapper.Map<AcademicSubmissionStatusDto, DAL.Workflow.Entities.Academic.Academic_SubmissionStatus>(model);
            if (id == 0)
            {
                _unitOfWork.AcademicSubmissionStatusRepo.Add(academicSubmissionStatus);
            }
            else
            {
                academicSubmissionStatus.SubmissionStatusCode = id;

                _unitOfWork.AcademicSubmissionStatusRepo.Edit(academicSubmissionStatus);
            }

            var result = _unitOfWork.Commit();

            // Read back after Commit so the caller's DTO ends up with the saved entity's code. For
            // an edit this is the id passed in.
            model.SubmissionStatusCode = academicSubmissionStatus.SubmissionStatusCode;
            return result;
        }

        public int Remove(int id)
        {
             _unitOfWork.LogData = LogData;

            // A null result throws CustomException before Remove, so an unknown id never reaches
            // Commit.
            var academicSubmissionStatus = _unitOfWork.AcademicSubmissionStatusRepo.GetById(id); 

            if (academicSubmissionStatus == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicSubmissionStatusNotExist);
            }
            _unitOfWork.AcademicSubmissionStatusRepo.Remove(academicSubmissionStatus);

            return _unitOfWork.Commit();
        }
    }
}
