/*
 * Entity holding ThesisTypeCode, a display name, an Arabic name and CreateModify audit data.
 */
using SharedKernel.Global.Entities;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ThesisType
    {
        public int ThesisTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public CreateModify Audit { get; set; }
    }
}
