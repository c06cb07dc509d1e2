using System;
using System.Collections.Generic;
using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Signing steps shared by the signature services that have no template fields of their own
    /// (combined vacation, compensation day, loan, air ticket, disclaimer, new employees).
    /// </summary>
    public partial class WFCommonRequestFunctions
    {
        /// <summary>
        /// A signature is signed only at its turn: turn 1 is already taken and turn 2 is not
        /// reached yet.
        /// </summary>
        protected static void ValidateSignatureTurn(int turn)
        {
            if (turn == (int)BLL.Workflow.Helper.Approve.Taken)
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            if (turn == (int)BLL.Workflow.Helper.Approve.NotPendingYourTurn)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
        }

        /// <summary>
        /// Mails a signer's decision through SendSignaturedMail, with the request type's templates
        /// for the decision, for the next signer (when one is pending) and for the end of the
        /// track (once the request is decided). Nothing is sent when mail is off.
        /// </summary>
        protected List<int> SendSignatureDecisionMail(SignatureMailDto mailDto, DateTime requestDate)
        {
            if (!SendMailData.IsSendMail)
                return new List<int>();

            var signatory = GetEmployeeNameByUserId(mailDto.UserId);
            var decision = mailDto.Approved == 1 ? mobileNotificationTypes.ApprovedRequest
                : mailDto.Approved == 2 ? mobileNotificationTypes.RefusedRequest
                : mobileNotificationTypes.RequestSignature;
            mailDto.emailTemplate = GetSignatureEmailTemplate(mailDto, (byte)decision, signatory, requestDate);
            mailDto.sendingEmailTemplate = mailDto.NextUserTrackCode > 0
                ? GetSignatureEmailTemplate(mailDto, (byte)mobileNotificationTypes.RequestSignature, signatory, requestDate)
                : null;
            mailDto.emailTemplateAfterTrack = new EmailTemplateDto();
            if (mailDto.DepartmentApproval != 0)
            {
                var track = _unitOfWork.TrackRepo.GetById(mailDto.TrackCode);
                mailDto.emailTemplateAfterTrack = mailDto.DepartmentApproval == 1
                    ? GetSignatureEmailTemplate(mailDto, (byte)mobileNotificationTypes.ApprovedRequestAfterTrack, signatory, requestDate, track.EmailAfterTrackTemplateCode)
                    : GetSignatureEmailTemplate(mailDto, (byte)mobileNotificationTypes.RefusedRequestAfterTrack, signatory, requestDate, track.EmailUserTypeRefusedAfterTrackTemplateCode);
            }
            return SendSignaturedMail(mailDto);
        }

        /// <summary>
        /// The request type's template for the status (or the given template code), parsed
        /// against the request; an empty template when none is set up.
        /// </summary>
        private EmailTemplateDto GetSignatureEmailTemplate(SignatureMailDto mailDto, byte templateStatus, EmployeeDto signatory, DateTime requestDate, int? emailTemplateCode = null)
        {
            var employee = mailDto.EmployeeId.GetValueOrDefault() != 0
                ? _unitOfWork.EmployeeRepo.GetEmployeeInfo(mailDto.EmployeeId.Value, ApplicationContext.AppConfiguration.CurrentLanguage)
                : null;
            var template = emailTemplateCode.HasValue
                ? _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(emailTemplateCode.Value)
                : _unitOfWork.WfCommenRepo.GetEmailTemplate(templateStatus, employee?.LevelCode, mailDto.RequestTypeId);
            if (template == null)
                return new EmailTemplateDto();

            var emailTemplate = _mapper.Map<EmailTemplateDto>(template);
            var requestType = _mapper.Map<WfRequestTypeDto>(_unitOfWork.WfCommenRepo.GetRequestType(mailDto.RequestTypeId));
            var fields = new MasterRequestFields
            {
                RequestCode = (int)mailDto.RequestId,
                RequestTypeName = requestType?.RequestTypeName,
                RequestTypeNameEn = requestType?.RequestTypeNameEn,
                RequestDate = requestDate.ToString("yyyy-MM-dd"),
                EmployeeCode = employee?.EmployeeCode.ToString(),
                EmployeeName = employee?.English_Name,
                EmployeeNameAr = employee?.Arabic_Name,
                SignatoryName = signatory?.English_Name,
                SignatoryNameAr = signatory?.Arabic_Name,
                SignatureLink = requestType == null ? string.Empty : GetSignatureLink(requestType, mailDto.RequestId)
            };
            emailTemplate.Body = _razorTemplateEngine.RazorParse(emailTemplate.Body, fields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
                emailTemplate.MessageTemplate = _razorTemplateEngine.HTMLStripper(_razorTemplateEngine.RazorParse(emailTemplate.MessageTemplate, fields));
            return emailTemplate;
        }
    }
}
