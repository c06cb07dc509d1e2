/*
 * Carries one key and value pair of a country's configuration, with the ids of its detail row and
 * of the configuration it belongs to.
 */
namespace Models.Workflow.General
{
    /// <summary>
    /// One setting of a country's configuration.
    /// </summary>
    public class CountryConfigrationCustomDto
    {
        public int CountryConfigrationDetailId { get; set; }
        public int CountryConfigrationId { get; set; }
        public string CountryCode { get; set; }
        public string ConfigrationKey { get; set; }
        public string ConfigrationValue { get; set; }
    }
}
