using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow.Resource;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// The shared work of the recruit requests that keep their own signature table: the signers a
    /// new request gets along its track.
    /// </summary>
    public abstract class TrackRequestAppService : WFCommonRequestFunctions
    {
        private readonly IUnitOfWork _unitOfWork;

        protected TrackRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The track's steps in order, each step's signer resolved for the request's creator. A
        /// missing signer stops the save unless the step is skippable; skipped steps are left out
        /// and the steps renumbered without gaps. On an ordered track only the first step's signer
        /// is pending (turn 0), the others wait their turn (turn 2).
        /// </summary>
        protected List<(int UserCode, int StepNumber, byte Turn)> GetTrackSigners(int trackCode, int createdBy)
        {
            var track = _unitOfWork.TrackRepo.GetById(trackCode);
            int employeeCode = GetEmployeeCodeByUserId(createdBy);
            var signers = new List<(int UserCode, int StepNumber, byte Turn)>();
            int skipped = 0;
            foreach (var item in track.WfTrackDetails.OrderBy(p => p.StepNumber))
            {
                var user = GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(employeeCode, item.UserTypeId, item.UserId), item.UserTypeId, item.UserId);
                if (user == null || user.UserId == 0)
                {
                    if (!item.Skippable)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
                    skipped++;
                    continue;
                }
                int stepNumber = item.StepNumber - skipped;
                bool yourTurn = !track.IsOrdered || !signers.Any() || signers[0].StepNumber == stepNumber;
                signers.Add((user.UserId, stepNumber, yourTurn ? (byte)0 : (byte)2));
            }
            if (!signers.Any())
                throw new CustomException(WorkflowCommonRes.TrackCodeRequired);
            return signers;
        }
    }
}
