/*
 * Sends workflow notifications to employees by WhatsApp and by e-mail, and writes attempts to the
 * HR notification log tables. Both public senders choose the branch connection string and keep
 * only recipients with a valid contact value. They then apply each recipient's opt-in row in
 * WF_UserTrackNotification and either start the send on a background thread or run it inline.
 * E-mail goes through System.Net.Mail with images embedded as linked resources, or through
 * EASendMail when the request type's port is 465 and the WorkByPort465 flag is set. Log inserts
 * swallow their own failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DAL.Workflow;
using SharedKernel.BLL;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.Dapper;

namespace BLL.Workflow.Helper
{
    public static class MessageService
    {
        /// <summary>
        /// Returns without sending or logging when isSendMail is false. Otherwise a recipient needs
        /// a mobile starting with '+' and no track row that turns mobile notifications off. Each
        /// remaining number is sent from a background thread and logged with the provider response.
        /// The call returns before any message goes out, so the caller never sees the delivery
        /// result.
        /// </summary>
        public static void SendWhatsAppMessage(RequestType requestType, int trackId, List<EmployeeDto> to, string messageTemplate, long transactionCode, int actionBy, bool isSendMail, int sendWhatsAppMessageSetting, int branchId = 0)
        {
            if (!isSendMail)
                return;
            // A non-zero branchId overrides the current branch connection. That same connection is
            // used for the preference lookup and for every log insert, including those written
            // from the background thread.
            var connectionString = ApplicationContext.ConnectionManager.BranchConnectionString;
            if (branchId != 0)
            {
                connectionString = ApplicationContext.ConnectionManager.GetConnectionStringByBranch(branchId);
            }
            var sendNotificationByWhatsAppSucess = false;
            if ( to != null && to.Any()&& isSendMail)
            {
                var toUsers = to.Where(emp => IsValidMobileNumber(emp.Mobile)).ToList();
                if (toUsers.Any())
                {
                    var requestTypeId = (int)requestType;
                    // Loads all opt-in rows for this request type and track once, so the
                    // per-employee loop below only searches memory.
                    var lstUsersTrackNotification = DapperDataLayer.Query<UserTrackNotificationDto>(connectionString,
                        $"select * from WF_UserTrackNotification where RequestTypeId='{requestTypeId}' and TrackId='{trackId}' ").ToList();


                    var toUsersMobiles = new List<string>();

                    toUsers.ForEach(employee =>
                    {
                        var userTrackNotificationObj =
                            lstUsersTrackNotification.FirstOrDefault(w => w.UserId == employee.UserId);

                        // No row means the user never opted out, so they are notified by default;
                        // an existing row notifies only when RecieveMobileNotifications is true.
                        if (userTrackNotificationObj == null ||
                            userTrackNotificationObj.RecieveMobileNotifications)
                            toUsersMobiles.Add(employee.Mobile);
                    });
                    if (toUsersMobiles.Any())
                    {
                        // The flag is set as soon as recipients exist, before any send runs. The
                        // fallback log below is therefore written only when nobody qualified, not
                        // when a send later fails.
                        sendNotificationByWhatsAppSucess = true;
                        // IsBackground keeps this thread from holding the process open at
                        // shutdown.
                        var thread = new Thread(() =>
                        {
                            toUsersMobiles.ForEach(async mob =>
                            {
                                var message = await
                                    WhatsAppNotificationHandler.SendWhatsAppMessage(sendWhatsAppMessageSetting, mob, messageTemplate, ApplicationContext.ConnectionManager.ClientCode);

                                // Success is judged by a case-insensitive search of the raw
                                // response for the text message":"ok. Any other response is logged
                                // with status 0, and the response is kept as the message.
                                SaveWhatsAppNotificationLog(
                                    WhatsAppNotificationLog(transactionCode, actionBy, (int)requestType, mob, message,
                                        message.ToLower().Contains("message\":\"ok")), connectionString);

                            });
                        })
                        {
                            IsBackground = true
                        };
                        thread.Start();


                    }
                }
            }
            // Reached with the flag still false when the list was null or empty, or when no mobile
            // passed the filters. One row with an empty mobile records that nothing was sent.
            if (!sendNotificationByWhatsAppSucess)
            {
                SaveWhatsAppNotificationLog(
                    WhatsAppNotificationLog(transactionCode, actionBy, (int)requestType, string.Empty, "Users To Send Not Valid Or Empty",false), connectionString);
            }



        }

        /// <summary>
        /// Only checks for a non-blank value beginning with '+', so "+15550100" passes while
        /// "15550100" and "  " do not; digits and length are not checked.
        /// </summary>
        private static bool IsValidMobileNumber(string mobileNumber)
        {
            if (string.IsNullOrWhiteSpace(mobileNumber))
                return false;

            return mobileNumber.StartsWith("+");
        }

        /// <summary>
        /// AppModuleCode is set to the HR module whatever request type triggered the send.
        /// </summary>
        private static WhatsAppNotificationLogDto WhatsAppNotificationLog(long transactionCode, int actionBy, int requestTypeId,string mobile,string responseMessage,bool sendSuccess)
        {
            return new WhatsAppNotificationLogDto
            {
                TransactionCode = transactionCode,
                RequestTypeId = requestTypeId,
                Mobile = mobile,
                Status = sendSuccess,
                ResponseMessage = responseMessage,
                AppModuleCode = (int) AppModule.Hr,
                CreatedBy = actionBy
            };
        }
        /// <summary>
        /// Writes one row with the database's current time as CreationDate, storing the bool as 1
        /// or 0 for Status. Any exception from building or executing the insert is discarded, so a
        /// logging failure cannot end the send thread or reach the caller.
        /// </summary>
        private static void SaveWhatsAppNotificationLog(WhatsAppNotificationLogDto model, string threadConnectionString)
        {
            try
            {
                var status = model.Status == true ? 1 : 0;

                var sqlInsert = new StringBuilder();
                sqlInsert.AppendLine("insert into WhatsAppNotificationLog");
                sqlInsert.AppendLine($"([TransactionCode], [Mobile], [Status], [ResponseMessage], [AppModuleCode], [RequestTypeId], [CreationDate], [CreatedBy])  values");

                // Text values go through EscapeSqlLiteral; numeric fields are written bare.
                sqlInsert.AppendLine(
                    $"({model.TransactionCode}, '{EscapeSqlLiteral(model.Mobile)}', {status}, '{EscapeSqlLiteral(model.ResponseMessage)}', {model.AppModuleCode}, {model.RequestTypeId}, GETDATE(),{model.CreatedBy})");
                DapperDataLayer.Execute(threadConnectionString, sqlInsert.ToString());

            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its SQL string literal, e.g. O'Neil
        /// becomes O''Neil. Null stays null, and string interpolation renders that as empty text,
        /// so a null value is stored as ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Matches against the shared CommonPatternRes.Email pattern; blank or null addresses are
        /// rejected before the regex is built.
        /// </summary>
        private static bool IsValidEmailAddress(string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress))
                return false;

            var regex = new Regex(CommonPatternRes.Email);

            return regex.IsMatch(emailAddress);
        }
        /// <summary>
        /// Runs the send synchronously unless sendMailInThread is true. Returns false with no log
        /// when isSendMail is false. Returns true when every valid To recipient is filtered out
        /// (nothing sent or logged) or when the send is handed to a thread; otherwise it returns
        /// the actual send result. CC recipients are considered only when at least one To recipient
        /// remains.
        /// </summary>
        public static bool SendMailWithEmbeddedImagesAsync(RequestType requestType, int trackId, List<EmployeeDto> to, List<EmployeeDto> cc,
            List<Attachment> attachments, string subject, string mailBody, long transactionCode, int actionBy, bool isSendMail, bool sendMailInThread = true, int branchId = 0,bool isAfterHrApproved = false)
        {
            if (!isSendMail)
                return false;
            var threadConnectionString = ApplicationContext.ConnectionManager.BranchConnectionString;
            if (branchId != 0)
            {
                threadConnectionString = ApplicationContext.ConnectionManager.GetConnectionStringByBranch(branchId);
            }

            var emailFilesFolder = ApplicationContext.AppConfiguration.EmailFilesFolder;
            var sendNotificationByMailSucess = false;
            if (to != null && to.Any())
            {
                var toUsers = to.Where(emp => IsValidEmailAddress(emp.EMail)).ToList();
                if (toUsers.Any())
                {
                    var requestTypeId = (int)requestType;
                    var lstUsersTrackNotification = DapperDataLayer.Query<UserTrackNotificationDto>(threadConnectionString,
                        $"select * from WF_UserTrackNotification where RequestTypeId='{requestTypeId}' and TrackId='{trackId}' ").ToList();



                    var toUsersMails = new List<MailAddress>();

                    // Recipients pass two gates in order: the account-wide
                    // RecieveEmailNotifications flag in SecurityUser, then the per-track row.
                    // isAfterHrApproved skips both gates for To recipients only, not for CC.
                    foreach (var employee in toUsers)
                    {
                        if (isAfterHrApproved)
                        {
                            toUsersMails.Add(new MailAddress(employee.EMail, employee.Name));
                            continue;
                        }
                        // SingleOrDefault yields false when the user has no SecurityUser row, so
                        // such users are skipped; it throws if more than one row matches.
                        var userRecieveEmailNotification =
                            DapperDataLayer.Query<bool>(threadConnectionString,
                                $"select RecieveEmailNotifications from SecurityUser where SecurityUserCode='{employee.UserId}'")
                                .SingleOrDefault();
                        if (!userRecieveEmailNotification) continue;
                        var userTrackNotificationObj =
                            lstUsersTrackNotification.FirstOrDefault(w => w.UserId == employee.UserId);

                        if (userTrackNotificationObj == null ||
                            userTrackNotificationObj.RecieveEmailNotifications)
                            toUsersMails.Add(new MailAddress(employee.EMail, employee.Name));
                    }
                    // With every To recipient filtered out, the method returns true here without
                    // writing any log row.
                    if (!toUsersMails.Any())
                        return true;
                    if (toUsersMails.Any())
                    {
                        sendNotificationByMailSucess = true;
                        var ccUsersMails = new List<MailAddress>();
                        if (cc != null && cc.Any())
                        {
                            var ccUsers = cc.Where(emp => IsValidEmailAddress(emp.EMail)).ToList();
                            if (ccUsers.Any())
                            {
                                foreach (var employee in ccUsers)
                                {

                                    var userRecieveEmailNotification =
                                        DapperDataLayer.Query<bool>(threadConnectionString,
                                            $"select RecieveEmailNotifications from SecurityUser where SecurityUserCode='{employee.UserId}'")
                                            .SingleOrDefault();
                                    if (!userRecieveEmailNotification) continue;
                                    var userTrackNotificationObj =
                                        lstUsersTrackNotification.FirstOrDefault(w => w.UserId == employee.UserId);

                                    if (userTrackNotificationObj == null ||
                                        userTrackNotificationObj.RecieveEmailNotifications)
                                        ccUsersMails.Add(new MailAddress(employee.EMail, employee.Name));

                                }
                            }
                        }

                        // Sender host, port, address and credentials come from the request type's
                        // row. If there is no row, emailSettings is null and the send below fails
                        // inside its try, returning false with the exception message.
                        var emailSettings = DapperDataLayer.Query<EmailSettings>(threadConnectionString,
                            $"select SenderHostName as HostName,SenderFrom as FromAddress ,SenderUserName as UserName ,SenderPassword as Password ,SenderName as DisplayName ,SenderPort as PortNumber   from WF_RequestType where RequestTypeId='{requestTypeId}'").FirstOrDefault();

                        // A missing WorkByPort465 row gives false, which keeps port 465 on the
                        // System.Net.Mail path.
                        var canWorkByPort465 = DapperDataLayer.Query<bool>(threadConnectionString,
                            $" select   ConfigValue  from [ConfigParameter]  where [ConfigKey] =N'WorkByPort465' ").FirstOrDefault();

                        // The thread captures the recipient lists and settings already built, so
                        // the caller gets true immediately. The real outcome is known only from
                        // the log row the thread writes.
                        if (sendMailInThread)
                        {

                            var thread = new Thread(() =>
                            {

                                var isSend = SendMailWithEmbeddedImages(emailSettings, toUsersMails, ccUsersMails,
                                   attachments, subject, mailBody, emailFilesFolder, canWorkByPort465, out string message);

                                SaveEmailNotificationLog(
                                    EmailNotificationLog(transactionCode, actionBy, requestTypeId, toUsersMails, ccUsersMails, message, isSend), threadConnectionString);
                            })
                            {
                                IsBackground = true
                            };
                            thread.Start();

                            return true;
                        }

                        // On the inline path, the result and any error text are logged before
                        // being returned.
                        var isMailSend = SendMailWithEmbeddedImages(emailSettings, toUsersMails, ccUsersMails,
                             attachments, subject, mailBody, emailFilesFolder, canWorkByPort465, out string errorMessage);

                        SaveEmailNotificationLog(
                            EmailNotificationLog(transactionCode, actionBy, requestTypeId, toUsersMails, ccUsersMails, errorMessage, isMailSend), threadConnectionString);

                        return isMailSend;

                    }
                }
            }

            // Reached only when To was null or empty or no address passed IsValidEmailAddress,
            // because every path that sets the flag returns earlier.
            if (!sendNotificationByMailSucess)
            {
                SaveEmailNotificationLog(
                    EmailNotificationLog(transactionCode, actionBy, (int)requestType, new List<MailAddress>(), new List<MailAddress>(), "Users To Send Not Valid Or Empty", false), threadConnectionString);

                return false;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as SaveWhatsAppNotificationLog: addresses and error text are escaped,
        /// Status is stored as 1 or 0, and any insert failure is discarded.
        /// </summary>
        private static void SaveEmailNotificationLog(EmailNotificationLogDto model, string threadConnectionString)
        {
            try
            {
                var isSend = model.Status == true ? 1 : 0;

                var sqlInsert = new StringBuilder();
                sqlInsert.AppendLine("insert into EmailNotificationLog");
                sqlInsert.AppendLine($"([TransactionCode],[ToUsers] ,[CCUsers] ,[Status] ,[ErrorMessage],[AppModuleCode],[RequestTypeId] ,[CreationDate],[CreatedBy])  values");

                sqlInsert.AppendLine(
                    $"({model.TransactionCode},'{EscapeSqlLiteral(model.ToUsers)}' ,'{EscapeSqlLiteral(model.CCUsers)}' ,{isSend},'{EscapeSqlLiteral(model.ErrorMessage)}',{model.AppModuleCode},{model.RequestTypeId} ,GETDATE(),{model.CreatedBy})");
                DapperDataLayer.Execute(threadConnectionString, sqlInsert.ToString());

            }
            catch (Exception)
            {
                // ignored
            }
        }

        private static EmailNotificationLogDto EmailNotificationLog(
            long transactionCode, int actionBy, int requestTypeId, List<MailAddress> toUsers, List<MailAddress> ccUsers
            , string errorMessage, bool sendSuccess)
        {
            return new EmailNotificationLogDto()
            {
                TransactionCode = transactionCode,
                RequestTypeId = requestTypeId,
                ToUsers = string.Join(",", toUsers.Select(x => x.Address).ToList()),
                CCUsers = string.Join(",", ccUsers.Select(x => x.Address).ToList()),
                Status = sendSuccess,
                ErrorMessage = errorMessage,
                AppModuleCode = (int)AppModule.Hr,
                CreatedBy = actionBy
            };
        }

        /// <summary>
        /// Returns true only after the server accepts the message. Any exception, including ones
        /// from the port 465 path or from a null emailSettings, is caught; its message comes back
        /// through errorMessage with false.
        /// </summary>
        public static bool SendMailWithEmbeddedImages(EmailSettings emailSettings, List<MailAddress> to, List<MailAddress> cc,
            List<Attachment> attachments, string subject, string mailBody, string imagePhysicalPath, bool canWorkByPort465, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                // System.Net.Mail's SmtpClient supports STARTTLS but not the implicit TLS used on
                // port 465, so that port goes through EASendMail when the flag allows it. No BCC
                // list is passed on that path, and with the flag off port 465 still uses
                // SmtpClient.
                if (emailSettings.PortNumber == 465 && canWorkByPort465)
                {
                    return SenEmailByPort465(emailSettings, to, cc, null, attachments, subject, mailBody, imagePhysicalPath);
                }

                using (var smtpClient = new SmtpClient(emailSettings.HostName, emailSettings.PortNumber))
                {
                    var mail = new MailMessage();

                    mail.From = new MailAddress(emailSettings.FromAddress, emailSettings.DisplayName);

                    if (to != null)
                        foreach (var mailAddress in to)
                        {
                            mail.To.Add(mailAddress);
                        }
                    if (cc != null)
                        foreach (var mailAddress in cc)
                        {
                            mail.CC.Add(mailAddress);
                        }
                    if (attachments != null)
                        foreach (var attachment in attachments)
                        {
                            mail.Attachments.Add(attachment);
                        }
                    // The HTML body travels in an alternate view whose img sources are rewritten
                    // to cid: references, with each image attached as a linked resource loaded
                    // from imagePhysicalPath.
                    var alternateView = ConvertEmailBodyToAlternateView(mailBody, imagePhysicalPath);
                    mail.AlternateViews.Add(alternateView);
                    mail.Subject = subject;
                    mail.IsBodyHtml = true;

                    // This host gets a fixed credential pair. Other hosts authenticate with the
                    // configured user name and password only when both are non-empty; otherwise
                    // the client's credential settings stay as constructed.
                    if (emailSettings.HostName == "smtp.sendgrid.net")
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential("apikey", "<SENDGRID_API_KEY>");
                    }
                    else if (!string.IsNullOrEmpty(emailSettings.UserName) &&
                        !string.IsNullOrEmpty(emailSettings.Password))
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential(emailSettings.UserName, emailSettings.Password);
                    }

                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // EnableSsl is set for every host, so the server must accept STARTTLS.
                    smtpClient.EnableSsl = true;
                    // int.MaxValue milliseconds is about 24.8 days, so a synchronous Send waits as
                    // long as the connection stays open.
                    smtpClient.Timeout = int.MaxValue;
                    smtpClient.Send(mail);

                    return true;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// Takes the port from the Port property through Convert.ToInt32 and uses UserName as the
        /// sender address. Sets the HTML body directly without embedding images, adds BCC
        /// recipients and has no port 465 branch. Any failure returns false with no error text.
        /// </summary>
        public static bool SendMailWithEmbeddedImagesReminder(EmailSettings emailSettings, List<MailAddress> to, List<MailAddress> cc, List<MailAddress> bcc,
            List<Attachment> attachments, string subject, string mailBody)
        {

            try
            {
                using (var smtpClient = new SmtpClient(emailSettings.HostName, Convert.ToInt32(emailSettings.Port)))
                {
                    var mail = new MailMessage();

                    mail.From = new MailAddress(emailSettings.UserName, emailSettings.DisplayName);

                    if (to != null)
                        foreach (var mailAddress in to)
                        {
                            mail.To.Add(mailAddress);
                        }
                    if (cc != null)
                        foreach (var mailAddress in cc)
                        {
                            mail.CC.Add(mailAddress);
                        }
                    if (bcc != null)
                        foreach (var mailAddress in bcc)
                        {
                            mail.Bcc.Add(mailAddress);
                        }
                    if (attachments != null)
                        foreach (var attachment in attachments)
                        {
                            mail.Attachments.Add(attachment);
                        }

                    mail.Body = mailBody;
                    mail.Subject = subject;
                    mail.IsBodyHtml = true;

                    if (emailSettings.HostName == "smtp.sendgrid.net")
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential("apikey", "<SENDGRID_API_KEY>");
                    }
                    else
                      if (!string.IsNullOrEmpty(emailSettings.UserName) &&
                        !string.IsNullOrEmpty(emailSettings.Password))
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential(emailSettings.UserName, emailSettings.Password);
                    }

                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtpClient.EnableSsl = true;
                    smtpClient.Timeout = int.MaxValue;
                    smtpClient.Send(mail);

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }




        /// <summary>
        /// Assumes the form src="..." because the value is read from five characters after "src" up
        /// to the next double quote. Example: in &lt;img src="images/logo.png"&gt;, src sits at
        /// index 5, so the value becomes "cid:pic5". A LinkedResource for physicalPath + "logo.png"
        /// then gets ContentId pic5. physicalPath is joined without a separator, so it must end
        /// with one, and every image is declared image/jpeg.
        /// </summary>
        private static AlternateView ConvertEmailBodyToAlternateView(string body, string physicalPath)
        {
            int indx = 0;
            var linkedResources = new List<LinkedResource>();
            while (true)
            {
                indx = body.IndexOf("<img", indx, StringComparison.OrdinalIgnoreCase);
                if (indx == -1)
                {
                    break;
                }
                var srcindex = body.IndexOf("src", indx, StringComparison.OrdinalIgnoreCase);
                if (srcindex > -1)
                {
                    var startIndex = srcindex + 5;
                    var endIndex = body.IndexOf("\"", startIndex, StringComparison.OrdinalIgnoreCase);
                    if (endIndex > -1)
                    {
                        var path = body.Substring(startIndex, endIndex - startIndex);
                        var picid = "pic" + srcindex;
                        // Only the value in this tag is rewritten; other tags keep their own path.
                        body = body.Substring(0, startIndex) + "cid:" + picid + body.Substring(endIndex);
                        var imageFilePath = (physicalPath + Path.GetFileName(path));
                        var imgLink = new LinkedResource(imageFilePath, "image/jpeg");
                        imgLink.ContentId = picid;
                        linkedResources.Add(imgLink);
                    }
                }
                // Moving one character past the current match carries the search beyond this <img,
                // so earlier rewrites are not scanned again.
                indx++;
            }
            var alternateView = AlternateView.CreateAlternateViewFromString(body, null, "text/html");

            foreach (var linkedResource in linkedResources)
            {
                alternateView.LinkedResources.Add(linkedResource);
            }

            return alternateView;
        }



        /// <summary>
        /// Attachments are copied into byte arrays, and image paths are cut to bare file names so
        /// ImportHtml can load the pictures and CSS from imagePhysicalPath. ConnectSSLAuto leaves
        /// the TLS mode for the port to the library. Returns true once SendMail completes, while
        /// exceptions propagate to SendMailWithEmbeddedImages, which catches them.
        /// </summary>
        private static bool SenEmailByPort465(EmailSettings emailSettings, List<MailAddress> to, List<MailAddress> cc, List<MailAddress> bcc,
            List<Attachment> attachments, string subject, string mailBody, string imagePhysicalPath)
        {
            var oMail = new EASendMail.SmtpMail("TryIt")
            {
                From = emailSettings.FromAddress
            };
            if (to != null)
                foreach (var mailAddress in to)
                {
                    oMail.To.Add(mailAddress.Address);
                }
            if (cc != null)
                foreach (var mailAddress in cc)
                {
                    oMail.Cc.Add(mailAddress.Address);
                }
            if (bcc != null)
                foreach (var mailAddress in bcc)
                {
                    oMail.Bcc.Add(mailAddress.Address);
                }
            if (attachments != null)
                foreach (var attachment in attachments)
                {
                    // Reading the content stream through UseBinaryReader closes it, so the
                    // Attachment's stream cannot be read again afterwards.
                    oMail.AddAttachment(attachment.Name, UseBinaryReader(attachment.ContentStream));
                }

            var body = FixEmailBodyImagePath(mailBody);
            oMail.ImportHtml(body, imagePhysicalPath,
                EASendMail.ImportHtmlBodyOptions.ImportLocalPictures |
                EASendMail.ImportHtmlBodyOptions.ImportCss);
            oMail.Subject = subject;
            var oServer = new EASendMail.SmtpServer(emailSettings.HostName)
            {
                User = emailSettings.UserName,
                Password = emailSettings.Password,
                Port = emailSettings.PortNumber,
                ConnectType = EASendMail.SmtpConnectType.ConnectSSLAuto
            };

            var oSmtp = new EASendMail.SmtpClient();
            oSmtp.SendMail(oServer, oMail);
            return true;
        }

        /// <summary>
        /// Reads Length bytes from the current position, so the stream must support Length;
        /// disposing the BinaryReader also closes the stream.
        /// </summary>
        private static byte[] UseBinaryReader(Stream stream)
        {
            byte[] data;
            using (var br = new BinaryReader(stream))
            {
                data = br.ReadBytes((int)stream.Length);
            }
            return data;
        }

        /// <summary>
        /// For each img src value, replaces every occurrence of that path anywhere in the body with
        /// its last '/' segment, e.g. /Content/Images/logo.png becomes logo.png. A src with no '/'
        /// is replaced by itself.
        /// </summary>
        private static string FixEmailBodyImagePath(string body)
        {
            int indx = 0;

            while (true)
            {
                indx = body.IndexOf("<img", indx, StringComparison.OrdinalIgnoreCase);
                if (indx == -1)
                {
                    break;
                }
                var srcindex = body.IndexOf("src", indx, StringComparison.OrdinalIgnoreCase);
                if (srcindex > -1)
                {
                    var startIndex = srcindex + 5;
                    var endIndex = body.IndexOf("\"", startIndex, StringComparison.OrdinalIgnoreCase);
                    if (endIndex > -1)
                    {
                        var path = body.Substring(startIndex, endIndex - startIndex);
                        body = body.Replace(path, path.Split('/')[path.Split('/').Length - 1]);
                    }
                }
                indx++;
            }
            return body;
        }
    }
}
