/*
 * Partial class members shared by workflow request handling: closing-period checks, employee photo
 * URLs, mobile push notifications, signature links, approval-track lookup, attachment file moves
 * and the mail for deleted requests. Data comes from repositories on _unitOfWork and from
 * ApplicationContext configuration, which most methods read directly and never change. Attachments
 * go through a two-stage flow: an upload lands in a per-user temp folder, then
 * SaveAttachmentListFiles or SaveAttachmentListSignatureFiles moves it into the request's folder
 * and prunes whatever the list no longer names. Notification senders build the recipient list in
 * SendFirebaseNotificationSig and hand it to SendFirebaseNotification, which renders one message
 * per user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using Newtonsoft.Json;
using DALTATO.Encryption;
using DALTATO.Exceptions;
using DALTATO.Firebase;
using DALTATO.Firebase.Models;
using AppconfigParam = BLL.Workflow.Helper.SystemConfigParams;

namespace BLL.Workflow.AppServices
{
    public partial class WFCommonRequestFunctions
    {
        #region Common Request Functions
        /// <summary>
        /// Throws when the request type is closed for the date given. isRequest selects the
        /// request-side flag or the signature-side flag. Example: close date Jan 31, request dated
        /// Jan 20, closed flag set, so the user needs a closing exception. If the latest-expiring
        /// exception expired yesterday the call throws "expired". If that exception accepts data
        /// only from Jan 25, it throws "data date less than accepted". A date after the close date,
        /// or no close date at all, passes without any repository lookup for exceptions.
        /// </summary>
        protected void ValidateClosingRequest(int requestTypeId, DateTime requestDate, int userCode, bool isRequest = true)
        {
            var requestType = _unitOfWork.RequestTypeRepo.GetRequestTypeById(requestTypeId);
            if (requestType.MonthlyCloseDate.HasValue)
            {
                if ((isRequest && requestType.IsRequestClosed) || (!isRequest && requestType.IsSignatureClosed))
                {
                    if (requestDate <= requestType.MonthlyCloseDate.GetValueOrDefault())
                    {
                        // Exceptions are filtered by the type, the user and today's date. The
                        // repository decides which of them count for that date.
                        var lstExceptions = _unitOfWork.RequestTypeClosingExceptionRepo.GetExceptionsFiltered(requestTypeId, userCode, GetClientDateTime(DateTime.Today));
                        if (lstExceptions.Count() == 0)
                            throw new CustomException(WorkflowCommonRes.RequestTypeClosed);
                        else
                        {
                            // Only the exception with the latest expiry is judged. An older or
                            // narrower exception cannot widen or narrow the result.
                            var lastException = lstExceptions.OrderByDescending(p => p.ExceptionExpireDate).FirstOrDefault();
                            if (lastException.ExceptionExpireDate < GetClientDateTime(DateTime.Today))
                                throw new CustomException(WorkflowCommonRes.RequestTypeClosingExceptionExpired);
                            else if (lastException.AcceptedDataMinimumDate > requestDate)
                                throw new CustomException(WorkflowCommonRes.RequestTypeClosedDataDateLessThanAccepted);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the employee's photo from Azure storage and returns it as Base64 text. It returns
        /// an empty string when there is no file or any error occurs, so callers see a missing
        /// photo and a failure the same way.
        /// </summary>
        public async Task<string> GetImagesUserAzure(string employeeCode)
        {
            try
            {
                var azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Plan1, employeeCode);
                // $"{0}.Png" interpolates the integer literal 0, so the blob name read is "0.Png".
                var firstImageResponse = await azureStorageManagement.ReadEmployeeFile($"{0}.Png");

                if (firstImageResponse != null)
                    return Convert.ToBase64String(firstImageResponse, 0, firstImageResponse.Length);
                else
                    return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a public URL for the photo of an employee in a given branch, but only when the
        /// file exists under the physical ERP path. Otherwise, or on any exception (for example an
        /// unknown branch), it returns an empty string.
        /// </summary>
        public string GetImagesUserNotAzureByBranch(string employeeCode, int branchId, string employeeGuide)
        {
            try
            {
                var branchModel = ApplicationContext.ConnectionManager.GetBranchById(branchId);

                var localStorageManagement = new LocalStorageManagement();
                string WorkflowPhysicalPath = ApplicationContext.AppConfiguration.ErpPhysicalPath;
                var workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL;

                if (ApplicationContext.AppConfiguration.ErpPublishURL == null)
                    return string.Empty;

                // A non-empty employeeGuide replaces the employee code as the folder name, in both
                // the disk path and the URL.
                string _employeeCode = string.IsNullOrEmpty(employeeGuide) ? employeeCode : employeeGuide;

                workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL.EndsWith('/') ? ApplicationContext.AppConfiguration.ErpPublishURL : ApplicationContext.AppConfiguration.ErpPublishURL + "/";

                // Disk path uses backslashes; with folder "DC1" and code "123" it ends in
                // _DC\DC1\EmployeesImage\123\0.Png. The URL below points at the same file with
                // forward slashes and a lowercase "0.png".
                string imagePath = Path.Combine(WorkflowPhysicalPath + @$"_DC\{branchModel.DCenterFolderName}\EmployeesImage\{_employeeCode}\", $"{0}.Png");
                string picPath = workflowServerPublish + $@"_DC/{branchModel.DCenterFolderName}/EmployeesImage/{_employeeCode}/0.png";

                if (System.IO.File.Exists(imagePath))
                    return picPath;
                else
                    return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup as the by-branch variant but for the current connection's branch, always
        /// keyed by employee code.
        /// </summary>
        public string GetImagesUserNotAzure(string employeeCode)
        {
            try
            {
                var localStorageManagement = new LocalStorageManagement();
                string WorkflowPhysicalPath = ApplicationContext.AppConfiguration.ErpPhysicalPath;
                var workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL;

                if (ApplicationContext.AppConfiguration.ErpPublishURL == null)
                    return string.Empty;

                workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL.EndsWith('/') ? ApplicationContext.AppConfiguration.ErpPublishURL : ApplicationContext.AppConfiguration.ErpPublishURL + "/";

                string imagePath = Path.Combine(WorkflowPhysicalPath + @$"_DC\{ApplicationContext.ConnectionManager.Branch.DCenterFolderName}\EmployeesImage\{employeeCode}\", $"{0}.Png");
                string picPath = workflowServerPublish + $@"_DC/{ApplicationContext.ConnectionManager.Branch.DCenterFolderName}/EmployeesImage/{employeeCode}/0.png";

                if (System.IO.File.Exists(imagePath))
                    return picPath;
                else
                    return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolves an employee image URL and reports the matching relative path through imagePath.
        /// A stored photo yields the photo URL. Without one, a gender-based default picture is
        /// used, or a neutral one when gender is null. On a null publish URL or any exception it
        /// returns an empty string, and imagePath is empty only if the failure came before it was
        /// assigned.
        /// </summary>
        public string GetImagePathUser(string employeeCode, bool? gender, out string imagePath)
        {
            imagePath = string.Empty;

            try
            {
                var localStorageManagement = new LocalStorageManagement();
                string WorkflowPhysicalPath = ApplicationContext.AppConfiguration.ErpPhysicalPath;
                var workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL;

                if (ApplicationContext.AppConfiguration.ErpPublishURL == null)
                    return string.Empty;

                workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL.EndsWith('/') ? ApplicationContext.AppConfiguration.ErpPublishURL : ApplicationContext.AppConfiguration.ErpPublishURL + "/";

                // imagePath is relative and starts with a backslash, so the existence check below
                // joins it to the physical root by plain concatenation.
                imagePath = Path.Combine(new string[]
                  { @$"\_DC\{ApplicationContext.ConnectionManager.Branch.DCenterFolderName}\EmployeesImage\{employeeCode}\", $"{0}.Png" });
                string picPath = workflowServerPublish + $@"_DC/{ApplicationContext.ConnectionManager.Branch.DCenterFolderName}/EmployeesImage/{employeeCode}/0.png";

                if (System.IO.File.Exists(WorkflowPhysicalPath + imagePath))
                    return picPath;
                else if (gender.HasValue)
                    imagePath = gender == false ? "/Content/WomanEmployee.png" : "/Content/ManEmployee.png";
                else
                    imagePath = "/Content/anymnousImage.png";

                return picPath = workflowServerPublish + imagePath;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends one push message per distinct recipient that has a mobile token. The list of user
        /// IDs in the DTO is changed in place, so the caller's list gains the after-track users. It
        /// is declared async void, so callers cannot await it. Any exception, including one raised
        /// while handling a single user, ends the method silently with nothing sent.
        /// </summary>
        protected async void SendFirebaseNotification(FirebaseNotificationCommenDto firebaseNotification)
        {
            try
            {
                var userIdz = firebaseNotification.UserIdz;
                List<int> afterReassignUserIds = new List<int>();
                // Users notified after a reassignment are merged into the main list, skipping IDs
                // already present. Only these added IDs later receive the after-track template.
                if ((firebaseNotification.UsersNotifAfterTrack != null && firebaseNotification.UsersNotifAfterTrack.Count > 0))
                {
                    afterReassignUserIds = firebaseNotification.UsersNotifAfterTrack.Where(x => !userIdz.Contains(x)).ToList();
                    userIdz.AddRange(afterReassignUserIds);

                }

                // The repository narrows the list to users with mobile tokens, and Distinct
                // removes repeats. If nobody is left, nothing is sent.
                userIdz = _unitOfWork.SecurityUserRepo.GetUsersFromMobileToken(userIdz, branchId: 0).Distinct().ToList();
                if (userIdz.Count == 0)
                    return;

                var allMessagesLst = new List<FirebaseNotificationModel>();

                foreach (var userId in userIdz)
                {
                    var firebaseNotificationModel = new FirebaseNotificationModel();
                    string notifBody;
                    string notifTitle;

                    firebaseNotificationModel.UserFcmTokenLst = _unitOfWork.SecurityUserRepo.GetUserFcmToken(userId, branchId: 0);

                    var user = _unitOfWork.SecurityUserRepo.GetById(userId);
                    // Example: main list {5}, after-track {5, 9}. Only 9 is added, so user 5 gets
                    // the normal template and user 9 the after-track one.
                    bool isonAfterReassigUserIds = afterReassignUserIds.Count > 0 && afterReassignUserIds.Contains(userId);

                    // Users whose mobile language is "ar" in any letter case get the Arabic title
                    // and body. Everyone else gets the default fields.
                    if (user.MobileLang.ToLower() == "ar")
                    {
                        notifBody = isonAfterReassigUserIds == true ? firebaseNotification.MobileNotificationTemplateAfterTrack.Arabic_Body : firebaseNotification.MobileNotificationTemplate.Arabic_Body;
                        notifTitle = isonAfterReassigUserIds == true ? firebaseNotification.MobileNotificationTemplateAfterTrack.Arabic_Title : firebaseNotification.MobileNotificationTemplate.Arabic_Title;
                    }
                    else
                    {
                        notifBody = isonAfterReassigUserIds == true ? firebaseNotification.MobileNotificationTemplateAfterTrack.Body : firebaseNotification.MobileNotificationTemplate.Body;
                        notifTitle = isonAfterReassigUserIds == true ? firebaseNotification.MobileNotificationTemplateAfterTrack.Title : firebaseNotification.MobileNotificationTemplate.Title;
                    }

                    firebaseNotificationModel.Status = (byte)NotificationType.Message;
                    firebaseNotificationModel.Message = notifBody;
                    firebaseNotificationModel.Title = notifTitle;
                    allMessagesLst.Add(firebaseNotificationModel);
                }

                // The request data is serialized once and the same JSON is attached to every
                // message.
                var strMoreDataJson = JsonConvert.SerializeObject(firebaseNotification.FirebaseRequestDataDto);
                allMessagesLst.ForEach(p => p.MoreDataJson = strMoreDataJson);

                await FirebaseNotification.SendNotification(allMessagesLst);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses recipients for a signature event, then sends through SendFirebaseNotification
        /// without awaiting it. Any user IDs the DTO already held are discarded first.
        /// </summary>
        protected void SendFirebaseNotificationSig(FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.UserIdz = new List<int>();

            // A positive NextUserId means the request now waits on that signer. Only that signer
            // is notified, and the status is forced to InWaiting.
            if (firebaseNotification.NextUserId > 0)
            {
                firebaseNotification.FirebaseRequestDataDto.RequestStatus = (byte)FirebaseNotificationStatus.InWaiting;
                firebaseNotification.UserIdz.Add(firebaseNotification.NextUserId);
                SendFirebaseNotification(firebaseNotification);
                return;
            }
            else
            {
                // Otherwise the request creator is notified. The employee the request concerns is
                // added when the request type enables employee notifications and their user ID is
                // different from the creator's, so the creator never appears twice. In this path
                // RequestStatus keeps whatever value the caller set.
                firebaseNotification.UserIdz.Add(firebaseNotification.AddBy);
                var requestType = _unitOfWork.RequestTypeRepo.GetRequestTypeById(firebaseNotification.FirebaseRequestDataDto.RequestType);
                if (firebaseNotification.EmployeeCode.HasValue && requestType.SendNotifToEmployee)
                {
                    int? empIdUserId = _unitOfWork.SecurityUserRepo.GetUserIdByEmployeeCode(firebaseNotification.EmployeeCode.GetValueOrDefault());
                    if (empIdUserId.HasValue)
                    {
                        if (empIdUserId != firebaseNotification.AddBy)
                        {
                            firebaseNotification.UserIdz.Add(empIdUserId.GetValueOrDefault());
                        }
                    }
                }
            }
            SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// Builds an HTML anchor to the request's signature page. The area, controller and action
        /// come from the request type, and the branch ID goes into the query string in encrypted
        /// form. It returns an empty string when no publish URL is configured.
        /// </summary>
        public string GetSignatureLink(WfRequestTypeDto requestType, double requestId, int userCode = 0)
        {
            string branchId = ApplicationContext.AppConfiguration.BranchId.ToString();

            if (userCode != 0)
            {
                var currentUser = _unitOfWork.SecurityUserRepo.GetById(userCode);
                // For a general user tied to a client user code, that client's default branch
                // replaces the configured branch. The configured branch stays if the client has no
                // default branch.
                if (currentUser.ClientUserCode.HasValue && currentUser.IsGeneral == true)
                {
                    var branchIdd = _unitOfWork.SecurityUserRepo.GetDefaultBranchId(currentUser.ClientUserCode.GetValueOrDefault());
                    if (branchIdd.HasValue)
                        branchId = branchIdd.ToString();
                }
            }

            var redirecttitle = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(AppconfigParam.RedirectLinkText));

            if (ApplicationContext.AppConfiguration.ErpPublishURL == null)
                return string.Empty;
            var workflowServerPublish = ApplicationContext.AppConfiguration.ErpPublishURL.EndsWith('/') ? ApplicationContext.AppConfiguration.ErpPublishURL : ApplicationContext.AppConfiguration.ErpPublishURL + "/";

            return string.Format("<a href='{0}{1}/{2}/{3}?requestId={4}&branchId={5}'>{6}</a>", workflowServerPublish, requestType.NotifSignCountArea, requestType.NotifSignCountController, requestType.NotifSignCountAction
                , requestId, EncryptionManager.EncryptUrl(branchId), redirecttitle);
        }

        /// <summary>
        /// Converts the given time to the server's local time zone. It is used here for "today"
        /// comparisons against closing exceptions.
        /// </summary>
        protected DateTime GetClientDateTime(DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.Local);
        }
        #region Employee Track
        /// <summary>
        /// Finds the approval track for an employee on a request type, trying sources in order. If
        /// the other code has a different track, it tries the direct track lookup, then the
        /// other-employee assignment, then a level- or general-type track. Otherwise it tries the
        /// employee's own assignment, then the level or general fallback. The track name follows
        /// the current UI language.
        /// </summary>
        protected WfEmployeeTrackDto GetOtherEmployeeTrackDto(int employeeId, int otherCode, int requestTypeId, bool isOverloadBudget = false)
        {
            var IsHaveDifferentTrack = _unitOfWork.OtherEmployeeTrackRepo.IsHaveDifferentTrack(otherCode, requestTypeId);
            var track = new WfEmployeeTrackDto();

            // When nothing matches in this branch, the empty DTO created above is returned, with a
            // null TrackId.
            if (IsHaveDifferentTrack)
            {
                var dataTrack = _unitOfWork.OtherEmployeeTrackRepo.GetTrack(employeeId, requestTypeId, otherCode, isOverloadBudget);
                if (dataTrack != null)
                {
                    track = (new WfEmployeeTrackDto
                    {
                        TrackId = dataTrack.TrackId,
                        TrackName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic)
                               ? dataTrack.TrackName : dataTrack.TrackNameEn,
                        IsOverloadBudget = dataTrack.IsOverloadBudget
                    });
                }
                else
                {
                    var otherEmployeeTrack = _unitOfWork.OtherEmployeeTrackRepo.GetOtherEmpTrackFromDifferentTrack(employeeId, otherCode, requestTypeId, isOverloadBudget);
                    if (otherEmployeeTrack != null)
                    {
                        track = (new WfEmployeeTrackDto
                        {
                            TrackId = otherEmployeeTrack.TrackId,
                            TrackName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic)
                               ? otherEmployeeTrack.Track.TrackName : otherEmployeeTrack.Track.TrackNameEn,
                            IsOverloadBudget = otherEmployeeTrack.Track.IsOverloadBudget
                        });
                    }
                    else
                    {
                        var tracks = _unitOfWork.WfEmployeeTrackRepo.GetTrackByLevelsOrGeneralType(employeeId, requestTypeId, isOverloadBudget, otherCode);
                        if (tracks != null && tracks.Count > 0)
                        {
                            track = tracks.Select(s => new WfEmployeeTrackDto
                            {
                                TrackId = s.TrackId,
                                TrackName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic)
                               ? s.TrackName : s.TrackNameEn,
                                IsOverloadBudget = s.IsOverloadBudget
                            }).FirstOrDefault();
                        }
                    }
                }
            }
            else
            {
                var empTrack = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrack(employeeId, requestTypeId, isOverloadBudget);
                if (empTrack != null)
                {
                    track = (new WfEmployeeTrackDto
                    {
                        TrackId = empTrack.TrackId,
                        TrackName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic)
                               ? empTrack.Track.TrackName : empTrack.Track.TrackNameEn,
                        IsOverloadBudget = empTrack.Track.IsOverloadBudget
                    });
                }
                else
                {
                    // This last fallback may return null from FirstOrDefault, and it leaves
                    // IsOverloadBudget unset even when a track is found.
                    track = _unitOfWork.WfEmployeeTrackRepo.GetTrackByLevelsOrGeneralType(employeeId, requestTypeId, isOverloadBudget, null).Select(s => new WfEmployeeTrackDto
                    {
                        TrackId = s.TrackId,
                        TrackName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic)
                                   ? s.TrackName : s.TrackNameEn
                    }).FirstOrDefault();
                }
            }

            return track;
        }

        /// <summary>
        /// Reduces the track lookup to its ID. A null DTO or a null TrackId both come out as 0, so
        /// 0 means "no track".
        /// </summary>
        public int GetOtherEmployeeTrackCode(int employeeId, int otherCode, int requestTypeId, bool isOverloadBudget = false)
        {
            return GetOtherEmployeeTrackDto(employeeId, otherCode, requestTypeId, isOverloadBudget)?.TrackId.GetValueOrDefault() ?? 0;
        }
        #endregion

        #region Request File
        /// <summary>
        /// Rejects any file sent inline as Base64 text, treating it as coming from an outdated
        /// mobile client. Files that carry only a name pass, and so does a null or empty list.
        /// </summary>
        public void CheckAttachmentListFiles(List<RequestsFileDto> requestsFile)
        {
            if (requestsFile != null && requestsFile.Any() && requestsFile.Count() > 0)
            {
                requestsFile.ForEach(p =>
                {
                    if (!string.IsNullOrEmpty(p.Filebase64))
                        throw new CustomException(ValidationMessageRes.MsgMobileAppNeedUpdate);
                });
            }
        }

        /// <summary>
        /// Moves (or copies, when deleteTemp is false) the named uploads from the current user's
        /// temp folder into the request's attachment folder. It then deletes every file there that
        /// the list does not name, so the list must be the full set of attachments. A Base64 item
        /// throws partway through, and files handled before it stay moved.
        /// </summary>
        public void SaveAttachmentListFiles(List<RequestsFileDto> requestsFile, double requestCode, int requestType, bool deleteTemp = true)
        {
            if (requestsFile != null && requestsFile.Any() && requestsFile.Count() > 0)
            {
                var localStorageManagement = new LocalStorageManagement();
                var destinationPath = localStorageManagement.GetWorkFlowPathAttachment(requestCode, (RequestType)requestType);

                requestsFile.ForEach(p =>
                {
                    if (!string.IsNullOrEmpty(p.Filebase64))
                        throw new CustomException(ValidationMessageRes.MsgMobileAppNeedUpdate);

                    string sourceFolder = ApplicationContext.AppConfiguration.TempArchiveFolder + ApplicationContext.AppConfiguration.CurrentUserFolderName;
                    string sourceFile = System.IO.Path.Combine(sourceFolder, p.FileName);
                    string destFile = System.IO.Path.Combine(destinationPath, p.FileName);

                    // A name that resolves outside either folder, such as "..\x.pdf", skips that
                    // file and touches nothing. A name missing from temp is also skipped, and its
                    // earlier copy in the destination is kept if the list still names it.
                    if (!IsPathInsideFolder(sourceFolder, sourceFile) || !IsPathInsideFolder(destinationPath, destFile))
                        return;

                    if (System.IO.File.Exists(sourceFile))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            Directory.CreateDirectory(destinationPath);
                        }

                        // Any existing destination file is removed first, because File.Copy and
                        // File.Move here do not overwrite.
                        if (System.IO.File.Exists(destFile))
                        {
                            System.IO.File.Delete(destFile);
                        }

                        if (!deleteTemp)
                            File.Copy(sourceFile, destFile);
                        else
                            File.Move(sourceFile, destFile);
                    }
                });

                if (Directory.Exists(destinationPath))
                {
                    var directory = new DirectoryInfo(destinationPath);
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        // The name match is ordinal and case-sensitive, so "A.pdf" in the list
                        // does not keep "a.pdf" on disk.
                        if (!requestsFile.Any(x => x.FileName == file.Name))
                        {
                            file.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the temp path for a file in the acting user's folder. The user ID is padded to
        /// seven digits, so 42 gives folder "0000042". The folder name is appended straight onto
        /// TempArchiveFolder, so any separator has to come from that setting.
        /// </summary>
        protected string GetWorkFlowSourceFileAttachment(string fileName)
        {
            var userFolderAttachment = ApplicationContext.ConnectionManager.ActionBy.ToString("0000000");
            string sourceFile = System.IO.Path.Combine(ApplicationContext.AppConfiguration.TempArchiveFolder + userFolderAttachment, fileName);

            return sourceFile;
        }

        /// <summary>
        /// True when path, after "." and ".." are resolved, lies under folder. The trailing
        /// separator keeps "C:\T\001" from matching "C:\T\0012\f". An empty folder means the
        /// current directory, and letter case is ignored.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Deletes a single temp upload of the acting user. Names that resolve outside that user's
        /// folder, or files that do not exist, are ignored.
        /// </summary>
        public void DeleteFileFromTemp(string fileName)
        {
            string sourceFile = GetWorkFlowSourceFileAttachment(fileName);
            string sourceFolder = ApplicationContext.AppConfiguration.TempArchiveFolder + ApplicationContext.ConnectionManager.ActionBy.ToString("0000000");
            if (!IsPathInsideFolder(sourceFolder, sourceFile))
                return;
            if (System.IO.File.Exists(sourceFile))
            {
                System.IO.File.Delete(sourceFile);
            }
        }

        /// <summary>
        /// Builds mail attachments from inline Base64 files, and only for Assessment requests.
        /// Items without Base64 content are skipped. For any other request type, or a null or empty
        /// file list, it returns null instead of the list passed in.
        /// </summary>
        protected async Task<List<System.Net.Mail.Attachment>> CheckGetAttachmentTomail(List<RequestsFileDto> requestsFile, List<System.Net.Mail.Attachment> attachments,
            double requestCode, int requestType, bool isAddMode = false)
        {
            bool workedAzure = false;
            if (requestType == (int)RequestType.Assessment)
            {
                workedAzure = true;
            }

            if (workedAzure && requestsFile != null && requestsFile.Any() && requestsFile.Count() > 0)
            {
                requestsFile.ForEach(p =>
               {
                   if (!string.IsNullOrEmpty(p.Filebase64))
                   {
                       var stream = new MemoryStream(Convert.FromBase64String(p.Filebase64));
                       System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(stream, p.FileName);
                       attachments.Add(attachment);
                   }
               });
            }
            else
            {
                attachments = null;
            }

            return attachments;
        }

        /// <summary>
        /// Deletes all stored attachments of a request, either the Azure folder or the local folder
        /// including subfolders. The WFWorkedAzure parameter chooses between them. A null value
        /// reads as false, and text other than true or false makes Convert.ToBoolean throw.
        /// </summary>
        public async Task RemoveAttachmentListFiles(int requestTypeCode, double requestCode)
        {
            if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(AppconfigParam.WFWorkedAzure))))
            {
                string containerName = ApplicationContext.AppConfiguration.WorkFlowFolder ?? "";
                // The request code is padded to seven digits and the type to three, so request 15
                // of type 5 maps to "0000015" and "005".
                string code = requestCode.ToString("0000000");
                var azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Plan1, containerName, code, requestTypeCode.ToString("000"));
                await azureStorageManagement.DeleteFolder();
            }
            else
            {
                var localStorageManagement = new LocalStorageManagement();
                var destinationPath = localStorageManagement.GetWorkFlowPathAttachment(requestCode, (RequestType)requestTypeCode);

                if (Directory.Exists(destinationPath))
                {
                    Directory.Delete(destinationPath, true);
                }
            }
        }

        #endregion

        #region Request Files
        /// <summary>
        /// These four members pass straight through to the common workflow repository, with no
        /// checks or mapping of their own.
        /// </summary>
        public void AddRequestsFiles(List<RequestsFile> requestsFiles)
        {
            _unitOfWork.WfCommenRepo.AddRequestsFiles(requestsFiles);
        }

        public void RemoveOldRequestsFiles(double id, int requestTypeCode)
        {
            _unitOfWork.WfCommenRepo.RemoveOldRequestsFiles(id, requestTypeCode);
        }

        public List<RequestsFile> GetRequestsFiles(double id, int requestTypeCode)
        {
            return _unitOfWork.WfCommenRepo.GetRequestsFiles(id, requestTypeCode);
        }

        public List<RequestsFile> GetRequestsFileNavigation(double id, int requestTypeCode, int branchId)
        {
            return _unitOfWork.WfCommenRepo.GetRequestsFileNavigation(id, requestTypeCode, branchId);
        }
        #endregion

        /// <summary>
        /// Signature-step version of the attachment save. Files always move out of temp, Base64
        /// content is not checked, and files in the step folder that the list does not name are
        /// deleted.
        /// </summary>
        public async Task SaveAttachmentListSignatureFiles(List<RequestSignaturesFileDto> requestSignaturesFiles, RequestType requestType, double requestCode, int signStepNumber)
        {
            if (requestSignaturesFiles != null && requestSignaturesFiles.Any() && requestSignaturesFiles.Count() > 0)
            {
                var localStorageManagement = new LocalStorageManagement();
                string sourceFile;
                var destinationPath = localStorageManagement.GetWorkFlowPathAttachmentForSignature(requestCode, requestType, signStepNumber);

                requestSignaturesFiles.ForEach(p =>
                {
                    string sourceFolder = ApplicationContext.AppConfiguration.TempArchiveFolder + ApplicationContext.AppConfiguration.CurrentUserFolderName;
                    sourceFile = System.IO.Path.Combine(sourceFolder, p.FileName);
                    string destFile = System.IO.Path.Combine(destinationPath, p.FileName);

                    if (!IsPathInsideFolder(sourceFolder, sourceFile) || !IsPathInsideFolder(destinationPath, destFile))
                        return;

                    if (System.IO.File.Exists(sourceFile))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            Directory.CreateDirectory(destinationPath);
                        }

                        if (System.IO.File.Exists(destFile))
                        {
                            System.IO.File.Delete(destFile);
                        }

                        File.Move(sourceFile, destFile);
                    }
                });

                if (Directory.Exists(destinationPath))
                {
                    var directory = new DirectoryInfo(destinationPath);
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        if (!requestSignaturesFiles.Where(p => p.FileName == file.Name).Any())
                        {
                            file.Delete();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Renders the template for a deleted request and sends it to the given addresses, passing
        /// along the track and request type.
        /// </summary>
        protected void DeletedRequestSendMail(DataToSendToForDeletedRequest requestType, int actionBy, List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCodes)
        {
            var sendMailDto = new SendCommonMailDto
            {
                EmailTemplateDto = GetEmailTemplateForDeletedRequest(requestType, emailTemplateCodes, lstMailAddresses),
                ActionBy = actionBy,
                lstMailAddresses = lstMailAddresses,
                TrackCode = requestType.trackCode,
                RequestTypeId = requestType.RequestTypeId
            };

            SendRequestMail(sendMailDto);
        }

        /// <summary>
        /// Loads the template by code, then renders the body through Razor with the deleted-request
        /// fields. A non-empty message template is rendered the same way and then stripped of HTML.
        /// When a subject append code is set, a space and the employee's Arabic or English name are
        /// added to the subject.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForDeletedRequest(DataToSendToForDeletedRequest request, EmailTemplateCodes emailTemplateCodes, List<EmployeeDto> lstMailAddresses)
        {
            var emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCodes);

            var emailTemplateDto = _mapper.Map<EmailTemplateDto>(emailTemplate);

            var templateFields = GetDeletedRequestTemplateFields(request, lstMailAddresses);
            emailTemplateDto.Body = _razorTemplateEngine.RazorParse(emailTemplateDto.Body, templateFields);

            if (!string.IsNullOrEmpty(emailTemplateDto.MessageTemplate))
            {
                emailTemplateDto.MessageTemplate = _razorTemplateEngine.RazorParse(emailTemplateDto.MessageTemplate, templateFields);
                emailTemplateDto.MessageTemplate = _razorTemplateEngine.HTMLStripper(emailTemplateDto.MessageTemplate);
            }

            if (emailTemplateDto.SubjectAppendCode.HasValue)
            {
                var temp = string.Empty;
                switch (emailTemplateDto.SubjectAppendCode)
                {
                    case (int)SubjectAppendItems.EmployeeArabicName:
                        temp = request.EmployeeNameAr;
                        break;

                    case (int)SubjectAppendItems.EmployeeEnglishName:
                        temp = request.EmployeeName;
                        break;
                }

                emailTemplateDto.Subject = emailTemplateDto.Subject + " " + temp;
            }

            return emailTemplateDto;
        }

        #endregion
    }
}
