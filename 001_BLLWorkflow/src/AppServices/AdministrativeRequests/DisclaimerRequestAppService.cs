/*
 * Turns a disclaimer track into pending signature rows for a single request. Each step's user type
 * is resolved to a concrete employee through the base class helpers, and steps that cannot be
 * filled are either rejected or dropped. The rows are only staged in the unit of work, and the
 * employees returned are those whose signatures start open, so the caller can mail them.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Opens the disclaimer (clearance) of a request: one signature for each step of the
    /// disclaimer track. Nothing is committed here; the caller commits.
    /// </summary>
    public class DisclaimerRequestAppService : WFCommonRequestFunctions, IDisclaimerRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public DisclaimerRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// A step whose user is missing or inactive throws unless the step is skippable; skipped
        /// steps close the gap in the step numbers. The first signature opens; on an ordered track
        /// the others wait. Returns the users of the open signatures.
        /// </summary>
        public List<EmployeeDto> SaveDisclaimerRequest(DisclaimerRequestDto dto, RequestType requestType)
        {
            var lstMailAddresses = new List<EmployeeDto>();
            // The track is used without a null check, so the track code in the dto must exist.
            var track = _unitOfWork.TrackRepo.GetById(dto.DisclaimerTrackCode);
            var signatures = new List<DisclaimerRequestSignature>();
            // Counts the steps dropped so far. For example, steps 1, 2 and 3 with step 2 skipped
            // are saved as steps 1 and 2.
            int skipped = 0;
            // Steps of the Employee user type get no signature here. The order by StepNumber
            // matters because skipped only shifts steps that come later.
            foreach (var trackDetail in track.WfTrackDetails
                .Where(p => p.UserTypeId != (int)UserType.Employee)
                .OrderBy(p => p.StepNumber).ToList())
            {
                // Finds which employee type fills this step for the requesting employee;
                // GetEmployeeByUserType then turns it into a user.
                int? empType = _unitOfWork.EmployeeRepo.GetEmployeeType(dto.EmployeeCode, trackDetail.UserTypeId, trackDetail.UserId);
                var user = GetEmployeeByUserType(empType, trackDetail.UserTypeId, trackDetail.UserId);
                // A null user and a UserId of 0 are both treated as no one found.
                if (user == null || user.UserId == 0)
                {
                    if (!trackDetail.Skippable)
                    {
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
                    }
                    skipped++;
                    continue;
                }
                if (user.Active == (int)YesNo.No)
                {
                    if (!trackDetail.Skippable)
                    {
                        throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(user.UserId), GetUserTypeName(trackDetail.UserTypeId)));
                    }
                    skipped++;
                    continue;
                }
                // The signature is open when it is the first row actually created, so skipped
                // steps don't count, or when the track is unordered; on an unordered track every
                // signature opens at once.
                bool isOpen = signatures.Count == 0 || !track.IsOrdered;
                signatures.Add(new DisclaimerRequestSignature
                {
                    RequestCode = dto.RequestCode,
                    RequestTypeId = (int)requestType,
                    UserId = user.UserId,
                    UserTypeId = trackDetail.UserTypeId,
                    StepNumber = trackDetail.StepNumber - skipped,
                    Turn = (byte)(isOpen ? SignatureTurn.OpenOrDefault : SignatureTurn.UpComing),
                    Approved = (byte)AdministrativeRequestSignatureType.Pending,
                    CreationDate = dto.CreationDate,
                });
                // Only open signers are mailed, and each user only once, even if they hold several
                // steps.
                if (isOpen && !lstMailAddresses.Any(x => x.UserId == user.UserId))
                {
                    lstMailAddresses.Add(user);
                }
            }
            // When every step was filtered out or skipped, nothing is staged and the returned list
            // is empty too.
            if (signatures.Any())
            {
                _unitOfWork.DisclaimerRequestSignatureRepo.AddRange(signatures);
            }
            return lstMailAddresses;
        }
    }
}
