/*
 * Describes a client country by its own code, country code, and English and Arabic names.
 */
namespace Models.Workflow.General
{
    public class ClientCountryDto
    {
        public int ClientCountryCode { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
