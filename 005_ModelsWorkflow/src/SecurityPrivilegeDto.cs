/*
 * Describes a privilege with Arabic and English descriptions and an optional menu code and type.
 */
namespace Models.Workflow
{
    public class SecurityPrivilegeDto
    {
        public int ID { get; set; }
        public string DescriptionAR { get; set; }
        public string DescriptionEN { get; set; }
        public int? SystemMenuCode { get; set; }
        public byte? PrivilegeType { get; set; }
    }
}
