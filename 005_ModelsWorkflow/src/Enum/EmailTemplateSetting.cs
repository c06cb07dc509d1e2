/*
 * Members have explicit values 80 to 82, so casting 81 yields CasualRequestSignatureDirectManager.
 */
namespace Models.Workflow.Enum
{
    public enum EmailTemplateSetting
    {
        CasualRequestSignature = 80,
        CasualRequestSignatureDirectManager = 81,
        CasualRequestSignatureCurrentManager = 82
    }
}
