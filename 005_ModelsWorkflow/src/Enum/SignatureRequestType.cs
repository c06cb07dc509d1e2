/*
 * Single member CasualRequest with explicit value 8, so (SignatureRequestType)8 equals it.
 */
namespace Models.Workflow.Enum
{
    public enum SignatureRequestType
    {
        CasualRequest = 8
    }
}
