/*
 * Provides create, read, update and delete operations for academic sponsor roles. It maps
 * AcademicSponserRoleDto to the Academic_SponserRole entity with AutoMapper and works through the
 * unit of work's sponsor-role repository. Save and Remove first pass LogData to the unit of work,
 * then stage their change and return the result of a single Commit.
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
    public class AcademicSponserRoleAppService : IAcademicSponserRoleAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public AcademicSponserRoleAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Throws CustomException with the sponsor-role message when the id matches nothing, so
        /// callers never see null.
        /// </summary>
        public AcademicSponserRoleDto GetById(int id)
        {
             var model = _unitOfWork.AcademicSponserRoleRepo.GetById(id); 
             if (model != null)
             {
                 return _mapper.Map<AcademicSponserRoleDto>(model); 
             }
            throw new CustomException(AcademicCommonRes.AcademicSponserRoleNotExist);
        }

        public IList<AcademicSponserRoleDto> GetAll()
        {
            var model = _unitOfWork.AcademicSponserRoleRepo.GetAll();
            return _mapper.Map<IList<AcademicSponserRoleDto>>(model);
        }

        /// <summary>
        /// With id 0 the mapped entity is added. Otherwise SponserRoleCode is overwritten with id
        /// before Edit, so the DTO's own code is ignored.
        /// </summary>
        public int Save(AcademicSponserRoleDto model, int id = 0)
        {
            
            _unitOfWork.LogData = LogData;

            var academicSponserRole = _mapper.Map<AcademicSponserRoleDto, DAL.Workflow.Entities.Academic.Academic_SponserRole>(model);

            if (id == 0)
            {
                _unitOfWork.AcademicSponserRoleRepo.Add(academicSponserRole);
            }
            else
            {
                academicSponserRole.SponserRoleCode = id;

                _unitOfWork.AcademicSponserRoleRepo.Edit(academicSponserRole);
            }

            var result = _unitOfWork.Commit();

            // Copied after Commit so the caller's DTO receives the code the saved entity ends up
            // with, including a newly assigned one.
            model.SponserRoleCode = academicSponserRole.SponserRoleCode;

            return result;
        }

        public int Remove(int id)
        {
             _unitOfWork.LogData = LogData;

            // A missing role throws before anything is staged, so Commit is never reached for an
            // unknown id.
            var academicSponserRole = _unitOfWork.AcademicSponserRoleRepo.GetById(id); 

            if (academicSponserRole == null)
            {
                throw new CustomException(AcademicCommonRes.AcademicSponserRoleNotExist);
            }
            _unitOfWork.AcademicSponserRoleRepo.Remove(academicSponserRole);

            return _unitOfWork.Commit();
        }
    }
}
