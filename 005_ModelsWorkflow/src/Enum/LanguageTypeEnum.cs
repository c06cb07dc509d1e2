/*
 * Arabic = 1 is the only named member; default(LanguageTypeEnum) is 0, which matches no member.
 */
namespace Models.Workflow.Enum
{
    public enum LanguageTypeEnum
    {
        Arabic = 1
    }
}
