/*
 * Handles academic agency types: GetById and GetAll map repository entities to DTOs, while Save
 * and Remove change entities through the unit of work's agency type repository and commit. Before
 * any write, this service's LogData is handed to the shared unit of work, so the commit sees the
 * value set by the caller.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.Entities.Academic;
using Models.Workflow;
using Models.Workflow.AcademicResource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using BLL.Workflow._IAppServices.Academic;
using BLL.Workflow._IAppServices;

namespace BLL.Workflow.AppServices.Academic
{
  public class AcademicAgencyTypeAppService : IAcademicAgencyTypeAppService
  {
      private readonly IMapper _mapper;
      private readonly IUnitOfWork _unitOfWork;
      public LogData LogData { get; set; }

      public AcademicAgencyTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
      {
          _unitOfWork = unitOfWork;
          _mapper = mapper;
      }
      /// <summary>
      /// When the repository finds nothing, a CustomException carrying the agency-type not-exist
      /// message is thrown instead of returning null.
      /// </summary>
      public AcademicAgencyTypeDto GetById(int id)
      {
          var getData = _unitOfWork.AcademicAgencyTypeRepo.GetById(id);
          if (getData != null)
          {
              var data = _mapper.Map<AcademicAgencyTypeDto>(getData);
              return data;
          }
          throw new CustomException(AcademicCommonRes.AcademicAgencyTypeNotExist);

      }

      public IList<AcademicAgencyTypeDto> GetAll()
      {
          var objData = _unitOfWork.AcademicAgencyTypeRepo.GetAll();
          var data = _mapper.Map<IList<AcademicAgencyTypeDto>>(objData);
          return data;
      }

      /// <summary>
      /// Id 0 means add; a non-zero id replaces the mapped AgencyTypeCode and edits, e.g. Save(dto,
      /// 12) targets code 12 regardless of dto's own code. Whatever Commit returns is passed back.
      /// </summary>
      public int Save(AcademicAgencyTypeDto model, int id = 0)
      {
          _unitOfWork.LogData = LogData;
          Academic_AgencyType objData = _mapper.Map<AcademicAgencyTypeDto, Academic_AgencyType>(model);

          if (id == 0) // Save
          {

              _unitOfWork.AcademicAgencyTypeRepo.Add(objData);
          }
          else // store
          {
              objData.AgencyTypeCode = id;
              _unitOfWork.AcademicAgencyTypeRepo.Edit(objData);
          }
          int result = _unitOfWork.Commit();
          // Writes the entity's code into the model after commit so the caller sees the key the
          // entity ended with.
          model.AgencyTypeCode = objData.AgencyTypeCode;
          return result; ;
      }

      public int Remove(int id)
      {
          _unitOfWork.LogData = LogData;
          // Fetching first makes a missing id fail with CustomException instead of passing null to
          // Remove.
          var getData = _unitOfWork.AcademicAgencyTypeRepo.GetById(id);

          if (getData == null)
              throw new CustomException(AcademicCommonRes.AcademicAgencyTypeNotExist);

          _unitOfWork.AcademicAgencyTypeRepo.Remove(getData);

          return _unitOfWork.Commit();
      }
  }
}
