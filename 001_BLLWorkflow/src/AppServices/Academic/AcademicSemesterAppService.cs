/*
 * Provides create, read, update and delete operations for academic semester records. It converts
 * between AcademicSemesterDto and the Academic_Semester entity with AutoMapper, and it reaches the
 * store only through the unit of work's semester repository. Each write follows the same order:
 * hand LogData to the unit of work, stage the change, then commit once and return what Commit
 * returns.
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
    public class AcademicSemesterAppService : IAcademicSemesterAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public AcademicSemesterAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns the mapped DTO, or throws CustomException when no semester has that id; it never
        /// returns null.
        /// </summary>
        public AcademicSemesterDto GetById(int id)
        {
             var model = _unitOfWork.AcademicSemesterRepo.GetById(id); 
             if (model != null)
             {
                 return _mapper.Map<AcademicSemesterDto>(model); 
             }
            throw new CustomException(AcademicCommonRes.AcademicSemesterNotExist);
        }

        public IList<AcademicSemesterDto> GetAll()
        {
            var model = _unitOfWork.AcademicSemesterRepo.GetAll();
            return _mapper.Map<IList<AcademicSemesterDto>>(model);
        }

        /// <summary>
        /// An id of 0 stages an insert. Any other id is written into SemesterCode, so the edit
        /// targets that record whatever code the DTO carried.
        /// </summary>
        public int Save(AcademicSemesterDto model, int id = 0)
        {

            // This must happen before staging so the commit below carries the log data. If the
            // property was never set, null is passed along.
            _unitOfWork.LogData = LogData;

            var academicSemester = _mapper.Map<AcademicSemesterDto, DAL.Workflow.Entities.Academic.Academic_Semester>(model);

            if (id == 0)
            {
                _unitOfWork.AcademicSemesterRepo.Add(academicSemester);
            }
            else
            {
                academicSemester.SemesterCode = id;

                _unitOfWork.AcademicSemesterRepo.Edit(academicSemester);
            }

            var result = _unitOfWork.Commit();

            // The code is read from the entity only after Commit, so the caller's DTO gets any
            // code the commit set on a new record. On an edit it equals id.
            model.SemesterCode = academicSemester.SemesterCode;

            return result;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            // The record is looked up first so a missing id fails with CustomException instead of
            // reaching the repository's Remove.
            var academicSemester = _unitOfWork.AcademicSemesterRepo.GetById(id);

            if (academicSemester == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicSemesterNotExist);
            }
            _unitOfWork.AcademicSemesterRepo.Remove(academicSemester);

            return _unitOfWork.Commit();
        }
    }
}
