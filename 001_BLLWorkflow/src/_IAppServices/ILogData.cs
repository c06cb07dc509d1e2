/*
 * Declares one settable LogData property, inherited by many service contracts in this namespace.
 */
using DAL.Workflow;

namespace BLL.Workflow._IAppServices
{
    public interface ILogData
    {
        LogData LogData { get; set; }
    }
}
