/*
 * Declares one settable SendMailData property, inherited by several service contracts in this
 * namespace.
 */
using DAL.Workflow;

namespace BLL.Workflow._IAppServices
{
    public interface ISendMailData
    {
        SendMailData SendMailData { get; set; }
    }
}
