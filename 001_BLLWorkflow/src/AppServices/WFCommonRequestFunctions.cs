/*
 * Sends notifications for workflow requests and pushes signed requests to payroll.
 * SendSignaturedMail is the main path: it picks recipients for one signature step and resolves
 * each through GetEmployeeByUserType, which uses the MapFrom helpers to build EmployeeDto records.
 * Before each MessageService email or WhatsApp send, UpdateMailingList and UpdateMailingListMobile
 * may swap in configured alternate contacts. SendWorkFlowNotificationToUser then stores in-app
 * notification rows. SendMailData must be assigned before the mail methods run, because they read
 * its flags directly.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Dapper;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.Dapper;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Workflow.AppServices
{
    public partial class WFCommonRequestFunctions
    {
        private readonly IMapper _mapper;
        protected readonly IRazorTemplateEngine _razorTemplateEngine;
        // Some services read the template engine under this name too.
        protected IRazorTemplateEngine razor => _razorTemplateEngine;
        /// <summary>
        /// Shared unit of work that supplies every repository used below; the five-argument
        /// SendWorkFlowNotificationToUser also calls its Commit.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }
        /// <summary>
        /// Per-call mail settings. IsGeneralPassword switches recipients' email and mobile to the
        /// configured alternates, and IsSendMail is passed to every MessageService call. In
        /// SendRequestMail, IsSendMail also decides whether email is sent at all.
        /// </summary>
        public SendMailData SendMailData { set; get; }

        public WFCommonRequestFunctions(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _razorTemplateEngine = razorTemplateEngine;
        }


        /// <summary>
        /// Starts a payroll sync for the signed request, but only when the
        /// ReadTimeAttandancePayRoll setting converts to true; otherwise it returns without doing
        /// anything.
        /// </summary>
        public void SyncWithPayRollRepo(DAL.Workflow.Models.RequestsSignatureModel dto)
        {
            // Convert.ToBoolean accepts text such as "True" or "False" and turns a null value into
            // false. Any other text throws here, on the calling thread, before any thread is
            // started.
            if (!Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("ReadTimeAttandancePayRoll")))
                return;

            // Both connection strings are read before the thread starts, so the sync uses the
            // values that are current at the time of the call.
            var localConnectionString = ApplicationContext.ConnectionManager.BranchConnectionString;
            var remoteConnectionString = ApplicationContext.ConnectionManager.PayrollConnectionString;

            // IsBackground means this thread does not keep the process alive; a sync still running
            // when the process exits is abandoned.
            var t = new System.Threading.Thread(() =>
            {
                try
                {
                    // A null RequestCode is passed as 0 through GetValueOrDefault, and MainType is
                    // cast to byte for the repository call.
                    _unitOfWork.SyncWithPayRollRepo.SyncRequestWithPayRoll(dto.RequestTypeCode, localConnectionString, remoteConnectionString, (byte)dto.MainType, dto.RequestCode.GetValueOrDefault());
                }
                catch (Exception ex)
                {
                    // Failures are only written to the trace; the caller has already returned and
                    // never sees them.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
            }) { IsBackground = true };
            t.Start();
        }


        /// <summary>
        /// Notifies everyone concerned by one signature and returns the security user ids reached
        /// through the track's after-track user types. When the request type has
        /// SendEmailNotification off, nothing is sent and an empty list is returned. Recipient
        /// groups are handled in this order: after-track user types and the fixed after-track
        /// address (only when DepartmentApproval is nonzero), then the request's employee, then the
        /// creator on Approved 2, then either the next user or the creator on Approved 1.
        /// </summary>
        public List<int> SendSignaturedMail(SignatureMailDto model)
        {
            EmailTemplateDto emailTemplate = model.emailTemplate;
            EmailTemplateDto emailTemplateAfterTrack = model.emailTemplateAfterTrack;
            // This template is used only for the message to the next user in the track.
            EmailTemplateDto sendingEmailTemplateInOrderLabel = model.sendingEmailTemplate;

            int NextUserTrackCode = model.NextUserTrackCode;

            // These stay empty unless IsGeneralPassword is set. The UpdateMailingList methods
            // check the same flag, so the empty values never overwrite real addresses.
            string alternateReceiveEmail = string.Empty;
            string alternateReceiveMobile = string.Empty;
            if (SendMailData.IsGeneralPassword)
            {
                alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AlternateReceiveEmail"));
                alternateReceiveMobile = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WhatsAppAlternateMobileNumber"));
            }

            // Read once and passed to every WhatsApp send below. Convert.ToInt32 turns null into 0
            // and throws on non-numeric text.
            int sendWhatsAppMessage = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("SendWhatsAppMessageSetting"));

            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType(model.RequestTypeId);
            List<int> sentUsers = new List<int>();

            if (requestType.SendEmailNotification)
            {
                // Any nonzero DepartmentApproval enables the after-track user-type messages; the
                // fixed SendEmailAfterTrack address below additionally requires the value 1.
                if (model.DepartmentApproval != 0)
                {
                    WfTrack currentTrack = _unitOfWork.TrackRepo.GetById(model.TrackCode);
                    if (!string.IsNullOrEmpty(currentTrack.SendEmailAfterTrackToUserTypes))
                    {
                        // The track stores user types as comma-separated integers; for example
                        // "3,7" gives [3, 7]. An empty entry, such as the one left by a trailing
                        // comma, makes int.Parse throw.
                        List<int> lstUserAfterType = currentTrack.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                        foreach (int userType in lstUserAfterType)
                        {

                            // Finds the employee holding this user type relative to the request's
                            // employee, using 0 when EmployeeId is null. A null or 0 result sends
                            // GetEmployeeByUserType into its user-based branches.
                            int? employeeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(model.EmployeeId.GetValueOrDefault(),userType);

                            EmployeeDto? employeeMail = GetEmployeeByUserType(employeeCode, userType);

                            // A missing recipient stops the whole signature with a CustomException
                            // unless the track allows skipping. Messages already sent for earlier
                            // user types in this loop stay sent.
                            if (employeeMail == null && currentTrack.SkippSendEmailAfterTrack == false)
                                throw new DALTATO.Exceptions.CustomException(Models.Workflow.Resource.WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);


                            if (employeeMail != null)
                            {
                                // Only recipients from this loop are recorded in the returned list
                                // and receive the stored notification below; the other groups are
                                // not added.
                                sentUsers.Add(employeeMail.UserId);

                                var toItems = new List<EmployeeDto>() { employeeMail };

                                // Must run before the send, so that an alternate address replaces
                                // the real one when IsGeneralPassword is set.
                                UpdateMailingList(toItems, alternateReceiveEmail);

                                // for requests notifications
                                MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeId,
                                     model.TrackCode,
                                     toItems,
                                     null,
                                     null,
                                     emailTemplateAfterTrack.Subject,
                                     emailTemplateAfterTrack.Body,
                                     model.RequestId,
                                     model.UserId,
                                     SendMailData.IsSendMail);

                                // for whatsApp 
                                if (requestType.AsyncWhatsAppMessage && !string.IsNullOrEmpty(emailTemplateAfterTrack.MessageTemplate))
                                {
                                    // The mobile is redirected only when a WhatsApp message is
                                    // actually sent. The email on this same object was already
                                    // redirected above.
                                    UpdateMailingListMobile(toItems, alternateReceiveMobile);

                                    MessageService.SendWhatsAppMessage((RequestType)model.RequestTypeId,
                                            model.TrackCode,
                                            toItems,
                                            emailTemplateAfterTrack.MessageTemplate,
                                            model.RequestId,
                                            model.UserId,
                                            SendMailData.IsSendMail, sendWhatsAppMessage, 0);
                                }

                            }
                        }

                        // Stores one in-app notification per collected user, timed with server
                        // DateTime.Now. With five arguments, this call binds to the overload that
                        // commits through the unit of work.
                        if (sentUsers.Count > 0)
                            SendWorkFlowNotificationToUser(DateTime.Now, (int)model.RequestId, emailTemplateAfterTrack, sentUsers, model.UserId);
                    }

                    // The fixed address on the track receives the after-track template only when
                    // DepartmentApproval is exactly 1.
                    if (!string.IsNullOrEmpty(currentTrack.SendEmailAfterTrack) && model.DepartmentApproval == 1)
                    {
                        // A bare recipient carrying only the address. It has no UserId, so it is
                        // not added to sentUsers and gets no stored notification.
                        EmployeeDto toSendEmployeeAfter = new EmployeeDto();
                        toSendEmployeeAfter.EMail = currentTrack.SendEmailAfterTrack;

                        var toItems = new List<EmployeeDto>() { toSendEmployeeAfter };

                        UpdateMailingList(toItems, alternateReceiveEmail);

                        // for requests notifications
                        MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeId,
                             model.TrackCode,
                             toItems,
                             null,
                             null,
                             emailTemplateAfterTrack.Subject,
                             emailTemplateAfterTrack.Body,
                             model.RequestId,
                             model.UserId,
                             SendMailData.IsSendMail);


                        // for whatsApp 

                        if (requestType.AsyncWhatsAppMessage && !string.IsNullOrEmpty(emailTemplateAfterTrack.MessageTemplate))
                        {
                            UpdateMailingListMobile(toItems, alternateReceiveMobile);

                            MessageService.SendWhatsAppMessage((RequestType)model.RequestTypeId,
                                    model.TrackCode,
                                    toItems,
                                    emailTemplateAfterTrack.MessageTemplate,
                                    model.RequestId,
                                    model.UserId,
                                    SendMailData.IsSendMail, sendWhatsAppMessage, 0);
                        }
                    }
                }

                // Set only when the request's employee is found. The creator checks below treat
                // null as meaning the creator is a different person.
                int? securityUserId = null;
                EmployeeDto toEmployee = null;
                // A null EmployeeId and an EmployeeId of 0 both skip the employee message.
                if (model.EmployeeId.HasValue && model.EmployeeId != 0)
                {
                    // MapFromEmployee returns null for an employee without a security user, so
                    // such an employee gets no message at all.
                    toEmployee = MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(model.EmployeeId));
                }
                if (toEmployee != null)
                {
                    var toItems = new List<EmployeeDto>() { toEmployee };

                    UpdateMailingList(toItems, alternateReceiveEmail);

                    // for requests notifications
                    MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeId,
                        model.TrackCode,
                        toItems,
                        null,
                        model.Attachments,
                        emailTemplate.Subject,
                        emailTemplate.Body,
                        model.RequestId,
                        model.UserId,
                        SendMailData.IsSendMail);
                    // The employee's user id is looked up after the email is sent; it feeds the
                    // stored notification and the creator comparisons below.
                    securityUserId = _unitOfWork.SecurityUserRepo.GetUserIdByEmployeeCode(model.EmployeeId.GetValueOrDefault());

                    // For Approved 1 or 2, the employee also gets a stored notification, unless
                    // IsHaveFinal is set. A null user id is stored as user 0.
                    if (model.Approved == 1 || model.Approved == 2)
                    {
                        if (!model.IsHaveFinal)
                        {
                            var notifiedUsers = new List<int>();
                            notifiedUsers.Add(securityUserId.GetValueOrDefault());
                            // The stored time is derived from UTC for the client, unlike the
                            // after-track notification, which uses DateTime.Now.
                            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                            SendWorkFlowNotificationToUser(clientDateTime, (int)model.RequestId, emailTemplate, notifiedUsers, model.UserId);
                        }
                    }

                    // for whatsApp 

                    if (requestType.AsyncWhatsAppMessage && !string.IsNullOrEmpty(emailTemplate.MessageTemplate))
                    {
                        UpdateMailingListMobile(toItems, alternateReceiveMobile);

                        MessageService.SendWhatsAppMessage((RequestType)model.RequestTypeId,
                                model.TrackCode,
                                toItems,
                                emailTemplate.MessageTemplate,
                                model.RequestId,
                                model.UserId,
                                SendMailData.IsSendMail, sendWhatsAppMessage, 0);
                    }
                }

                // On Approved 2 the creator also gets the main template, unless the creator is the
                // same user as the request's employee who was just notified.
                if (model.Approved == 2)
                {
                    if (securityUserId == null || model.RequestCreatedBy != securityUserId)
                    {
                        // Looks the creator up by user id; if this gives null or 0,
                        // GetEmployeeByUserType resolves the creator through its CurrentUser
                        // branch from the same user id.
                        int? employeeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0,15,model.RequestCreatedBy,"","");

                        EmployeeDto employeeMail = GetEmployeeByUserType(employeeCode, UserType.CurrentUser, model.RequestCreatedBy);

                        var toItems = new List<EmployeeDto>() { employeeMail };

                        UpdateMailingList(toItems, alternateReceiveEmail);

                        // for requests notifications
                        MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeId,
                        model.TrackCode,
                        toItems,
                        null,
                        null,
                        emailTemplate.Subject,
                        emailTemplate.Body,
                        model.RequestId,
                        model.UserId,
                        SendMailData.IsSendMail);

                        // for whatsApp 

                        if (requestType.AsyncWhatsAppMessage && !string.IsNullOrEmpty(emailTemplate.MessageTemplate))
                        {
                            UpdateMailingListMobile(toItems, alternateReceiveMobile);

                            MessageService.SendWhatsAppMessage((RequestType)model.RequestTypeId,
                                    model.TrackCode,
                                    toItems,
                                    emailTemplate.MessageTemplate,
                                    model.RequestId,
                                    model.UserId,
                                    SendMailData.IsSendMail, sendWhatsAppMessage, 0);
                        }
                    }
                }

                // A nonzero NextUserTrackCode is used as the next user's id. That user gets the
                // sending template, and because of the else, the Approved 1 creator message is
                // then skipped.
                if (NextUserTrackCode != 0)
                {
                    int? employeeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, UserType.CurrentUser, NextUserTrackCode, "", "");

                    EmployeeDto employeeMailInNextUser = GetEmployeeByUserType(employeeCode, UserType.CurrentUser, NextUserTrackCode);

                    var toItems = new List<EmployeeDto>() { employeeMailInNextUser };

                    UpdateMailingList(toItems, alternateReceiveEmail);

                    // for requests notifications
                    MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeId,
                        model.TrackCode,
                        toItems,
                        null,
                        null,
                        sendingEmailTemplateInOrderLabel.Subject,
                        sendingEmailTemplateInOrderLabel.Body,
                        model.RequestId,
                        model.UserId,
                        SendMailData.IsSendMail);

                    // for whatsApp 

                    if (requestType.AsyncWhatsAppMessage && !string.IsNullOrEmpty(sendingEmailTemplateInOrderLabel.MessageTemplate))
                    {
                        UpdateMailingListMobile(toItems, alternateReceiveMobile);

                        MessageService.SendWhatsAppMessage((RequestType)model.RequestTypeId,
                                model.TrackCode,
                                toItems,
                                sendingEmailTemplateInOrderLabel.MessageTemplate,
                                model.RequestId,
                                model.UserId,
                                SendMailData.IsSendMail, sendWhatsAppMessage, 0);
                    }

                }
                else if (model.Approved == 1)
                {
                    // Same creator test as for Approved 2, reached only when there is no next user
                    // to notify.
                    if (securityUserId == null || model.RequestCreatedBy != securityUserId)
                    {
                        int? employeeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, UserType.CurrentUser, model.RequestCreatedBy,"","");

                        EmployeeDto employeeMailCreateby = GetEmployeeByUserType(employeeCode, UserType.CurrentUser, model.RequestCreatedBy);

                        var toItems = new List<EmployeeDto>() { employeeMailCreateby };

                        UpdateMailingList(toItems, alternateReceiveEmail);

                        // for requests notifications
                        MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeId,
                        model.TrackCode,
                        toItems,
                        null,
                        null,
                        emailTemplate.Subject,
                        emailTemplate.Body,
                        model.RequestId,
                        model.UserId,
                        SendMailData.IsSendMail);

                        // for whatsApp 

                        if (requestType.AsyncWhatsAppMessage && !string.IsNullOrEmpty(emailTemplate.MessageTemplate))
                        {
                            UpdateMailingListMobile(toItems, alternateReceiveMobile);

                            MessageService.SendWhatsAppMessage((RequestType)model.RequestTypeId,
                                    model.TrackCode,
                                    toItems,
                                    emailTemplate.MessageTemplate,
                                    model.RequestId,
                                    model.UserId,
                                    SendMailData.IsSendMail, sendWhatsAppMessage, 0);
                        }
                    }
                }
            }

            // Contains only users from the after-track loop; the list is empty when notifications
            // are off or DepartmentApproval is 0.
            return sentUsers;

        }


        /// <summary>
        /// Writes notifications with Dapper straight to a branch database; a branchId of 0 means
        /// the current branch connection. Calls with exactly five arguments bind to the overload
        /// below, because C# prefers the candidate that needs no default values. This version
        /// therefore runs only when branchId is passed explicitly.
        /// </summary>
        public void SendWorkFlowNotificationToUser(DateTime clientDateTime, int requestCode, EmailTemplateDto emailTemplate, List<int> listUserId, int createdBy, int branchId = 0)
        {
            string connectionString = ApplicationContext.ConnectionManager.BranchConnectionString;

            if (branchId != 0)
                connectionString = ApplicationContext.ConnectionManager.GetConnectionStringByBranch(branchId);


            // Each user gets its own connection and its own Notification row with identical
            // content. For example, users [4, 9] produce two Notification rows, each linked to one
            // user.
            foreach (int item in listUserId)
            {
                using (IDbConnection db = SharedKernel.Global.ConnectionStringData.CreateConnection(connectionString))
                {
                    // SCOPE_IDENTITY in the same batch returns the key of the row just inserted.
                    // Single then requires exactly one value to come back.
                    StringBuilder insertSql = new StringBuilder()
                          .AppendLine("INSERT INTO Notification (")
                          .AppendLine("    NotificationTypeCode,")
                          .AppendLine("    EntityCode,")
                          .AppendLine("    Subject,")
                          .AppendLine("    Body,")
                          .AppendLine("    CreatedBy,")
                          .AppendLine("    CreationDate,")
                          .AppendLine("    NotificationUrl)")
                          .AppendLine("VALUES (")
                          .AppendLine("    @NotificationTypeCode,")
                          .AppendLine("    @EntityCode,")
                          .AppendLine("    @Subject,")
                          .AppendLine("    @Body,")
                          .AppendLine("    @CreatedBy,")
                          .AppendLine("    @CreationDate,")
                          .AppendLine("    @NotificationUrl)  ; SELECT SCOPE_IDENTITY() ");


                    // NotificationUrl is always stored empty here, whereas the overload below
                    // takes it from the template.
                    int notificationCode = db.Query<int>(insertSql.ToString(),
                                                new
                                                {
                                                    NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                                                    EntityCode = requestCode,
                                                    Subject = emailTemplate.Subject,
                                                    Body = emailTemplate.Body,
                                                    CreatedBy = createdBy,
                                                    CreationDate = clientDateTime,
                                                    NotificationUrl = ""
                                                }).Single();

                    // Links the new notification to the user with IsReaded set to 0, so it starts
                    // unread.
                    db.Execute("insert into NotificationUser (NotificationCode,UserCode,IsReaded)  values(@notificationCode , @userCode,0)", new { notificationCode, userCode = item });



                }


            }
        }


        /// <summary>
        /// Builds one Notification per user, each holding a single unread NotificationUser, and
        /// saves them all through the unit of work with one Commit. A null NotificationUrl on the
        /// template is stored as an empty string. An empty user list still reaches Commit, with
        /// nothing added.
        /// </summary>
        public void SendWorkFlowNotificationToUser(DateTime clientDateTime, int requestCode, EmailTemplateDto emailTemplate, List<int> listUserId, int createdBy)
        {
            List<Notification> notifications = new List<Notification>();


            foreach (int item in listUserId)
            {
                var notification = new Notification()
                {
                    NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                    EntityCode = requestCode,
                    Subject = emailTemplate.Subject,
                    Body = emailTemplate.Body,
                    CreatedBy = createdBy,
                    CreationDate = clientDateTime,
                    NotificationUrl = emailTemplate.NotificationUrl ?? ""
                };

                notification.NotificationUsers.Add(new NotificationUser() { UserCode = item, IsReaded = false });

                notifications.Add(notification);
            }

            _unitOfWork.NotificationRepo.AddRange(notifications);
            _unitOfWork.Commit();
        }


        /// <summary>
        /// Sends one request message to a caller-supplied recipient list. Email goes out when
        /// IsSendMail and the type's SendEmailNotification are both set. WhatsApp goes out when the
        /// connection manager reports a WhatsApp service and the type has AsyncWhatsAppMessage. The
        /// two checks are independent, so a request can get WhatsApp without email. No stored
        /// notifications are created.
        /// </summary>
        public void SendRequestMail(SendCommonMailDto sendMailDto)
        {

            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType(sendMailDto.RequestTypeId);
            if (SendMailData.IsSendMail && requestType.SendEmailNotification)
            {
                // add dynamic email to alternate user mail

                if (SendMailData.IsGeneralPassword)
                {
                    string alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AlternateReceiveEmail"));
                    // Overwrites the caller's recipient objects in place, so after this call
                    // lstMailAddresses holds the alternate address instead of the real ones.
                    sendMailDto.lstMailAddresses.ForEach(x => { x.EMail = alternateReceiveEmail; });
                }

                MessageService.SendMailWithEmbeddedImagesAsync((RequestType)sendMailDto.RequestTypeId,
                                               sendMailDto.TrackCode,
                                               sendMailDto.lstMailAddresses,
                                               null,
                                               sendMailDto.Attachments,
                                               sendMailDto.EmailTemplateDto.Subject,
                                               sendMailDto.EmailTemplateDto.Body,
                                               sendMailDto.RequestId,
                                               sendMailDto.ActionBy,
                                               SendMailData.IsSendMail);

            }

            // The WhatsApp branch runs even when the request type has SendEmailNotification off or
            // IsSendMail is false.
            if (ApplicationContext.ConnectionManager.HasWhatsAppService && requestType.AsyncWhatsAppMessage)
            {


                if (SendMailData.IsGeneralPassword)
                {
                    string WhatsAppAlternateMobileNumber = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WhatsAppAlternateMobileNumber"));
                    // Same in-place overwrite, applied to the mobile numbers used for WhatsApp.
                    sendMailDto.lstMailAddresses.ForEach(x => { x.Mobile = WhatsAppAlternateMobileNumber; });
                }

                // Read only in this branch. Null becomes 0 and non-numeric text throws.
                int sendWhatsAppMessage = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("SendWhatsAppMessageSetting"));

                MessageService.SendWhatsAppMessage((RequestType)sendMailDto.RequestTypeId,
                                          sendMailDto.TrackCode,
                                         sendMailDto.lstMailAddresses,
                                         sendMailDto.EmailTemplateDto.MessageTemplate,
                                          sendMailDto.RequestId,
                                          sendMailDto.ActionBy,
                                          SendMailData.IsSendMail, sendWhatsAppMessage, 0);
            }
        }

        /// <summary>
        /// When IsGeneralPassword is set, changes the email of every listed recipient in place to
        /// the given alternate; otherwise the list is left as it is. The flag is checked here
        /// again, so callers can pass an empty alternate safely when it is off.
        /// </summary>
        public void UpdateMailingList(List<EmployeeDto> toMailingList, string alternateReceiveEmail)
        {
            if (SendMailData.IsGeneralPassword)
            {
                toMailingList.ForEach(x => { x.EMail = alternateReceiveEmail; });
            }
        }

        /// <summary>
        /// Mobile counterpart of UpdateMailingList, with the same flag check and the same in-place
        /// change.
        /// </summary>
        public void UpdateMailingListMobile(List<EmployeeDto> toMailingList, string alternateReceiveMobile)
        {
            if (SendMailData.IsGeneralPassword)
            {
                toMailingList.ForEach(x => { x.Mobile = alternateReceiveMobile; });
            }
        }

        /// <summary>
        /// Every language other than en_US gets ArabicName, while the mapping methods below switch
        /// to Arabic only for ar_EG.
        /// </summary>
        public string GetUserTypeName(int userTypeId)
        {
            if (ApplicationContext.AppConfiguration.CurrentLanguage != Languages.en_US)
            {
                UserType _userType = _unitOfWork.SecurityUserRepo.GetUserTypeById(userTypeId);

                return _userType.ArabicName;
            }
            else
            {
                UserType _userType = _unitOfWork.SecurityUserRepo.GetUserTypeById(userTypeId);

                return _userType.Name;
            }
        }


        public string GetUserName(int userId)
        {
            SecurityUser _securityUser = _unitOfWork.SecurityUserRepo.GetById(userId);
            return _securityUser.UserName;
        }


        /// <summary>
        /// Same language rule, but the user type is read with Dapper from the given connection
        /// string. The int id is interpolated into the query, and FirstOrDefault gives null when no
        /// row matches.
        /// </summary>
        public string GetUserTypeName(int userTypeId, string connection)
        {
            string query = $"SELECT *  FROM UserType WHERE UserTypeCode={userTypeId}";

            var result = DapperDataLayer.Query<UserType>(connection, query, null);
            UserType _userType = result.FirstOrDefault();
            if (ApplicationContext.AppConfiguration.CurrentLanguage != Languages.en_US)
            {

                return _userType.ArabicName;
            }
            else
            {
                return _userType.Name;
            }
        }
        /// <summary>
        /// Turns a user type plus an optional employee code or user id into a recipient. A user
        /// type above 50 with no employee code resolves through the employee path when the type has
        /// HaveEmployee; otherwise it uses the given user or the first security user of that type.
        /// CurrentUser with no employee code resolves the given userId. Every other case maps the
        /// employee code. Example: type 60, code 0, HaveEmployee false, userId null gives the first
        /// type-60 user, or null if there is none.
        /// </summary>
        public EmployeeDto? GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId = null)
        {

            // A null employee code and a code of 0 are treated the same way in every branch test.
            if (userType > 50 && (employeeTypeId == 0 || !employeeTypeId.HasValue))
            {

                if (_unitOfWork.SecurityUserRepo.GetUserTypeById(userType).HaveEmployee.GetValueOrDefault())
                {
                    return MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(employeeTypeId));


                }
                else
                {
                    if (!userId.HasValue)
                        userId = _unitOfWork.SecurityUserRepo.GetSecurityUserByType(userType)?.SecurityUserCode;


                    // Only this branch can return null before mapping, which happens when the user
                    // type has no security user at all.
                    if (!userId.HasValue)
                        return null;

                    return MapFromSecurityUser(_unitOfWork.EmployeeRepo.GetEmployeeTargetByUser(userId));

                }
            }
            else if (userType == UserType.CurrentUser && (employeeTypeId == 0 || !employeeTypeId.HasValue))
            {
                return MapFromSecurityUser(_unitOfWork.EmployeeRepo.GetEmployeeTargetByUser(userId));
            }
            else
            {
                // This also covers user types of 50 or below that are not CurrentUser, even when
                // no employee code was found.
                return MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(employeeTypeId));

            }
        }

        /// <summary>
        /// Same decision tree as the overload above, but every read goes through the given
        /// connection. HaveEmployee and the fallback user id come from Dapper queries with the user
        /// type interpolated into the SQL. Unlike the other overload, it returns null when the
        /// final case has no employee code.
        /// </summary>
        public EmployeeDto? GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId, string connection)
        {
            if (userType > 50 && (employeeTypeId == 0 || !employeeTypeId.HasValue))
            {
                string queryHaveEmployee = $"SELECT HaveEmployee  FROM UserType WHERE UserTypeCode={userType}";

                // A missing user type row reads as false, so that case follows the security-user
                // path.
                bool haveEmployee = DapperDataLayer.Query<bool>(connection, queryHaveEmployee, null).FirstOrDefault();

                if (haveEmployee)
                {
                    return MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(employeeTypeId, connection));
                }
                else
                {
                    if (!userId.HasValue)
                    {
                        string queryUser = $"SELECT SecurityUserCode  FROM SecurityUser WHERE UserTypeCode={userType}";

                        // Reading as int? makes FirstOrDefault return null when no user has the
                        // type. With no ORDER BY, when several users match, the one chosen is
                        // whichever row the database returns first.
                        userId = DapperDataLayer.Query<int?>(connection, queryUser, null).FirstOrDefault();
                    }

                    if (!userId.HasValue)
                        return null;

                    return MapFromSecurityUser(_unitOfWork.EmployeeRepo.GetEmployeeTargetByUser(userId, connection));
                }
            }
            else if (userType == UserType.CurrentUser && (employeeTypeId == 0 || !employeeTypeId.HasValue))
            {
                return MapFromSecurityUser(_unitOfWork.EmployeeRepo.GetEmployeeTargetByUser(userId, connection));
            }

            if (employeeTypeId == 0 || !employeeTypeId.HasValue)
                return null;

            return MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(employeeTypeId, connection));
        }

        // for  accept  employee delegation
        public EmployeeDto? MapFromEmpDelegation(EmpDelegation empDelegation)
        {
            // Builds a recipient for the delegator of a delegation. Contact details and names come
            // from DelegatorEmployee, UserId and Active come from the delegator's security user,
            // and DelegationId is copied across.
            if (empDelegation is null)
                return null;

            var securityUser = _unitOfWork.SecurityUserRepo.GetUserByEmployeeCode(empDelegation.DelegatorId);

            return
                new EmployeeDto
                {
                    EmployeeCode = empDelegation.DelegatorId,
                    EMail = empDelegation.DelegatorEmployee.EMail,
                    Name = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.ar_EG ? empDelegation.DelegatorEmployee.ArabicName : empDelegation.DelegatorEmployee.Name,
                    English_Name = empDelegation.DelegatorEmployee.Name,
                    Arabic_Name = empDelegation.DelegatorEmployee.ArabicName,
                    LevelCode = empDelegation.DelegatorEmployee.LevelCode,
                    DelegationId =
                    empDelegation.DelegationId,
                    UserId = securityUser.SecurityUserCode,
                    Active = securityUser.IsActive == true ? (byte)1 : (byte)0,
                    Mobile = empDelegation.DelegatorEmployee.Mobile,
                }
                ;
        }

        /// <summary>
        /// When the user is linked to an employee, email, names and Active come from that employee
        /// record, and only UserId comes from the user. Otherwise every field comes from the
        /// security user. Mobile and EmployeeCode are set in neither case. Name is the Arabic name
        /// only for ar_EG.
        /// </summary>
        public EmployeeDto? MapFromSecurityUser(SecurityUser securityUser)
        {
            if (securityUser.EmployeeCode.HasValue)
            {
                var modelEmp = _unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(securityUser.EmployeeCode);

                return
                   new EmployeeDto
                   {
                       EMail = modelEmp.EMail,
                       Name = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.ar_EG ? modelEmp.ArabicName : modelEmp.Name,
                       English_Name = modelEmp.Name,
                       Arabic_Name = modelEmp.ArabicName,
                       UserId = securityUser.SecurityUserCode,
                       Active = modelEmp.Active
                   };
            }

            return
                    new EmployeeDto
                    {
                        EMail = securityUser.Email,
                        Name = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.ar_EG ? securityUser.Arabic_Name : securityUser.Name,
                        English_Name = securityUser.Name,
                        Arabic_Name = securityUser.Arabic_Name,
                        UserId = securityUser.SecurityUserCode,
                        Active = securityUser.IsActive == true ? (byte)1 : (byte)0
                    };
        }
        /// <summary>
        /// Returns null both for a missing employee and for an employee with no security user, so
        /// employees without a login are never returned as recipients. Active and UserId are taken
        /// from the first linked security user.
        /// </summary>
        public EmployeeDto? MapFromEmployee(Employee? employee)
        {

            if (employee is null || System.Linq.Enumerable.FirstOrDefault(employee.SecurityUsers) is null)
                return null;

            return
                new EmployeeDto
                {
                    EmployeeCode = employee.EmployeeCode,
                    EMail = employee.EMail,
                    Name = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.ar_EG ? employee.ArabicName : employee.Name,
                    LevelCode = employee.LevelCode,
                    English_Name = employee.Name,
                    Arabic_Name = employee.ArabicName,
                    Mobile = employee.Mobile,
                    Active = System.Linq.Enumerable.FirstOrDefault(employee.SecurityUsers).IsActive == true ? (byte)1 : (byte)0,
                    UserId = System.Linq.Enumerable.FirstOrDefault(employee.SecurityUsers).SecurityUserCode

                }
                ;
        }

        /// <summary>
        /// Fills only the code and the two names, using the repository lookup by actionBy and
        /// branch.
        /// </summary>
        public EmployeeDto GetEmployeeNameByUserId(int actionBy, int branchId)
        {

            Employee emp = _unitOfWork.EmployeeRepo.GetEmployeeName(actionBy, branchId);

            return new EmployeeDto
            {
                EmployeeCode = emp.EmployeeCode,
                Arabic_Name = emp.ArabicName,
                English_Name = emp.Name
            };


        }

        /// <param name="actionBy"> it is userId</param>
        public EmployeeDto GetEmployeeNameByUserId(int actionBy)
        {

            // A user without an employee code yields null. Otherwise the employee is loaded by
            // that code and only the code and names are filled.
            SecurityUser securityUser = _unitOfWork.SecurityUserRepo.GetById(actionBy);

            if (securityUser.EmployeeCode is null)//for public user  or public employee
                return null;

            Employee emp = _unitOfWork.EmployeeRepo.GetEmployeeName(securityUser.EmployeeCode.GetValueOrDefault());

            return new EmployeeDto
            {
                EmployeeCode = securityUser.EmployeeCode.GetValueOrDefault(),
                Arabic_Name = emp.ArabicName,
                English_Name = emp.Name
            };


        }


        /// <summary>
        /// Returns 0 when the user has no linked employee, through GetValueOrDefault.
        /// </summary>
        public int GetEmployeeCodeByUserId(int userId)
        {
            SecurityUser securityUser = _unitOfWork.SecurityUserRepo.GetById(userId);
            return securityUser.EmployeeCode.GetValueOrDefault();
        }
    }
}
