/*
 * Manages academic author orders by mapping between the DTO and the entity and routing reads and
 * writes through the unit of work's author order repository. Save and Remove first copy LogData
 * onto the unit of work, then commit, so the commit gets the LogData assigned to this service.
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
  public class AcademicAuthorOrderAppService : IAcademicAuthorOrderAppService
  {
      private readonly IMapper _mapper;
      private readonly IUnitOfWork _unitOfWork;
      public LogData LogData { get; set; }

      public AcademicAuthorOrderAppService(IUnitOfWork unitOfWork, IMapper mapper)
      {
          _unitOfWork = unitOfWork;
          _mapper = mapper;
      }
      /// <summary>
      /// Returns the mapped DTO when found; otherwise throws CustomException with the author-order
      /// not-exist message, never null.
      /// </summary>
      public AcademicAuthorOrderDto GetById(int id)
      {
          var getData = _unitOfWork.AcademicAuthorOrderRepo.GetById(id);
          if (getData != null)
          {
              var data = _mapper.Map<AcademicAuthorOrderDto>(getData);
              return data;
          }
          throw new CustomException(AcademicCommonRes.AcademicAuthorOrderNotExist);

      }

      public IList<AcademicAuthorOrderDto> GetAll()
      {
          var objData = _unitOfWork.AcademicAuthorOrderRepo.GetAll();
          var data = _mapper.Map<IList<AcademicAuthorOrderDto>>(objData);
          return data;
      }

      /// <summary>
      /// A zero id inserts the mapped entity; a non-zero id overrides AuthorOrderCode and edits, so
      /// Save(dto, 4) updates code 4 whatever dto held. Returns the Commit result.
      /// </summary>
      public int Save(AcademicAuthorOrderDto model, int id = 0)
      {
          _unitOfWork.LogData = LogData;
          Academic_AuthorOrder objData = _mapper.Map<AcademicAuthorOrderDto, Academic_AuthorOrder>(model);

          if (id == 0) // Save
          {

              _unitOfWork.AcademicAuthorOrderRepo.Add(objData);
          }
          else // store
          {
              objData.AuthorOrderCode = id;
              _unitOfWork.AcademicAuthorOrderRepo.Edit(objData);
          }
          int result = _unitOfWork.Commit();
          // Copies the entity's code back to the model once committed, so the caller holds the
          // entity's current key.
          model.AuthorOrderCode = objData.AuthorOrderCode;
          return result; ;
      }

      public int Remove(int id)
      {
          _unitOfWork.LogData = LogData;
          // Looking the record up first turns an unknown id into CustomException before any Remove
          // call.
          var getData = _unitOfWork.AcademicAuthorOrderRepo.GetById(id);

          if (getData == null)
              throw new CustomException(AcademicCommonRes.AcademicAuthorOrderNotExist);

          _unitOfWork.AcademicAuthorOrderRepo.Remove(getData);

          return _unitOfWork.Commit();
      }
  }
}
