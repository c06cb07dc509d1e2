using System.Collections.Generic;
using System.Net.Mail;
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IWfCommonRepo
    {
        /// <summary>
        /// The template of the type; among several, the one for the given level, request type, sub
        /// type and main type wins over a general one (null column). Null when none exists.
        /// </summary>
        WfEmailTemplate GetEmailTemplate(int emailTemplateTypeCode, int? levelCode = null, int? requestTypeCode = null, int subTypeCode = 0, int mainType = 0);
        /// <summary>
        /// The mail addresses (employee mail, employee name) of the given users; users without a
        /// mail address are left out.
        /// </summary>
        List<MailAddress> GetToMailingList(List<int> userCodes);
    }
}
