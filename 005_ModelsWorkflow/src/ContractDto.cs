/*
 * Contract record holding a numeric code, English and Arabic names, and an active flag.
 */
namespace Models.Workflow
{
    public class ContractDto
    {
        public int ContractCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
