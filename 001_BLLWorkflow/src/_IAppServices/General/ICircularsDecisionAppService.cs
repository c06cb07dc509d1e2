/*
 * Declares the circulars and decisions contract: reading, searching, saving and removing records,
 * searching their employee rows, and resending their email. Per-user notification, listing and
 * read-marking calls are keyed by actionBy. Remove and SoftDelete both take an id and return int,
 * and they are kept as separate calls.
 */
using Models.CircularsDecision;
using Models.Workflow.General;
using System.Collections.Generic;


namespace BLL.Workflow._IAppServices.General
{
    public interface ICircularsDecisionAppService : ILogData, ISendMailData
    {
        CircularsDecisionDto GetById(int id);
        IList<CircularsDecisionDto> GetAll();
        List<CircularsDecisionDto> GetAllSearch(CircularsDecisionSearch search);
        /// <summary>
        /// id defaults to 0 when omitted, and the int result is produced by the implementation.
        /// </summary>
        int Save(CircularsDecisionDto model, int id = 0);
        int Remove(int id);
        List<CircularsDecisionEmployeeGridDto> GetCircularsDecisionEmployeesSearch(CircularsDecisionEmployeeSearch search);
        void ResendEmailCircularsDecision(int circularsDecisionCode);
        CircularsDecisionNotificationDto GetCircularsDecisionNotifications(int actionBy);
        /// <summary>
        /// circularsDecisionTypeCode is nullable, so the listing can run without a type filter.
        /// </summary>
        List<CircularsDecisionOutPutDto> GetCircularsDecision(int actionBy, int? circularsDecisionTypeCode);
        void MarkIsRead(int actionBy, int circularsDecisionCode);
        List<CircularsDecisionDto> GetCircularsDecisionEmployee(GetCircularsDecisionEmployee search);
        int SoftDelete(int id);

    }
}
