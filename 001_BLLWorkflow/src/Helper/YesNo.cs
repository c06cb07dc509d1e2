/*
 * Two-valued enum mapping No to 0 and Yes to 1, so default(YesNo) is No.
 */
namespace BLL.Workflow.Helper
{
    public enum YesNo
    {
        No = 0,
        Yes = 1
    }
}
