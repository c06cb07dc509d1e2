/*
 * Describes a country configuration by id, country code and name, with its list of custom detail
 * rows.
 */
using System.Collections.Generic;

namespace Models.Workflow.General
{
    public class CountryConfigrationDto
    {
        public int CountryConfigrationId { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public List<CountryConfigrationCustomDto> CountryConfigrationDetails { get; set; }
    }
}
