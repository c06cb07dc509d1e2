using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// The shared work of the recruit requests that are master requests of one type with a detail
    /// row of TDetail: search, read, save and remove. The request comes with its detail in its
    /// navigation property; the base class runs the shared request workflow.
    /// </summary>
    public abstract class MasterRequestDetailAppService<TDetail> : MasterRequestsAppService where TDetail : class
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        private readonly RequestType _requestType;

        protected MasterRequestDetailAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine, RequestType requestType)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _requestType = requestType;
        }

        #endregion

        protected abstract IMasterRequestDetailRepo<TDetail> Repo { get; }

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        protected PagingResult<TGrid> Search<TGrid>(RequestSearchDto search)
        {
            var metaData = Repo.GetAll(_mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search));
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<TGrid>>(metaData);
        }

        /// <summary>
        /// The request, or NotExistException when it is null.
        /// </summary>
        protected static WfMasterRequest Found(WfMasterRequest request)
        {
            return request ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        protected WfMasterRequestDto GetRequestDetails(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(Found(Repo.GetDetails(id)));
        }

        protected WfMasterRequestDto GetRequestWithOutSig(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(Found(Repo.GetWithOutSigById(id)));
        }

        /// <summary>
        /// Adds the request with its detail and first signatures and mails the first signers, or
        /// edits it with its detail; one commit.
        /// </summary>
        protected int Save(WfMasterRequestDto dto, bool isAdd)
        {
            dto.RequestTypeCode = (int)_requestType;
            List<EmployeeDto> managers;
            if (isAdd)
            {
                var added = Add(dto, out managers);
                var result = _unitOfWork.Commit();
                dto.MasterRequestCode = added.MasterRequestCode;
                CheckAndSendEmail(dto, managers, dto.CreatedBy);
                return result;
            }
            Repo.Edit(Edit(dto, out managers));
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Removes the request as the base allows (its creator, before any signer acted), with its
        /// detail, then its stored files.
        /// </summary>
        protected async Task<int> RemoveRequest(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            var entity = Found(Repo.GetById(id));
            await Remove(entity, actionBy);
            var result = _unitOfWork.Commit();
            await RemoveAttachmentListFiles(entity);
            await RemoveAttachment(entity);
            return result;
        }
    }
}
