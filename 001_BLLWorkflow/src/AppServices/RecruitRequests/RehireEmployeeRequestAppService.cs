/*
 * Serves rehire requests as master requests with a RehireEmployeeRequest detail. Storage and
 * paging are delegated to MasterRequestDetailAppService through the Repo override. GetDetails
 * joins the request with the employee it names, and GetRehireEmployeeRequestDetailsForSign narrows
 * that result to one signature. Both run synchronously, and their Task results are already
 * completed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Service for rehire requests: master requests for a former employee with a
    /// RehireEmployeeRequest detail (rehire date, contract, section and position).
    /// </summary>
    public class RehireEmployeeRequestAppService : MasterRequestDetailAppService<RehireEmployeeRequest>, IRehireEmployeeRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public RehireEmployeeRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine, RequestType.RehireEmployeeRequest)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// The repository every base helper in this class works on.
        /// </summary>
        protected override IMasterRequestDetailRepo<RehireEmployeeRequest> Repo => _unitOfWork.RehireEmployeeRequestRepo;

        public PagingResult<RehireEmployeeRequestGridDto> GetAll(RequestSearchDto search)
        {
            return Search<RehireEmployeeRequestGridDto>(search);
        }

        public Task<WfRehireEmployeeRequestOutPutDto> GetById(int id)
        {
            // Maps only the WF_RehireEmployeeRequestNavigation detail of the row that Found
            // returns.
            return Task.FromResult(_mapper.Map<WfRehireEmployeeRequestOutPutDto>(Found(Repo.GetById(id)).WF_RehireEmployeeRequestNavigation));
        }

        /// <summary>
        /// Adds the request when it has no MasterRequestCode yet, else edits it.
        /// </summary>
        public Task<int> SaveRehireEmployeeRequest(WfRehireEmployeeRequestSaveDto model)
        {
            // A MasterRequestCode of null or 0 means add, while 17 means edit request 17. Save's
            // returned int is passed back.
            return Task.FromResult(Save(model, model.MasterRequestCode.GetValueOrDefault() == 0));
        }

        public Task<int> Remove(int id, int actionBy)
        {
            return RemoveRequest(id, actionBy);
        }

        public EmployeeRehireRequestDto GetEmployeeInfoForRehireRequest(int employeeCode)
        {
            // A missing employee throws NotExistException with the request-not-found message.
            var employee = _unitOfWork.EmployeeRepo.GetById(employeeCode);
            if (employee == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<EmployeeRehireRequestDto>(employee);
        }

        /// <summary>
        /// The request's details with its signature signId.
        /// </summary>
        public Task<RehireEmployeeRequestCustomDetailsSignDto> GetRehireEmployeeRequestDetailsForSign(int signId, int requestId)
        {
            // GetDetails also looks up the employee, so a request naming a missing employee throws
            // here too.
            var details = GetDetails(requestId);
            return Task.FromResult(new RehireEmployeeRequestCustomDetailsSignDto
            {
                Request = details.Request,
                Employee = details.Employee,
                Signature = details.Request.WfMasterRequestsSignatures?.FirstOrDefault(s => s.MasterRequestSignatureCode == signId)
            });
        }

        /// <summary>
        /// The request with its signatures and the employee it rehires.
        /// </summary>
        public RehireEmployeeRequestDetailsDto GetDetails(int id)
        {
            var request = GetRequestDetails(id);
            return new RehireEmployeeRequestDetailsDto
            {
                Request = request,
                Employee = request.EmployeeCode.HasValue ? GetEmployeeInfoForRehireRequest(request.EmployeeCode.Value) : null
            };
        }
    }
}
