/*
 * Adds dedicated edit and remove-by-id methods for CountryConfigration to the generic audit
 * repository.
 */
using DAL.Workflow.Entities.General;

namespace DAL.Workflow.IRepositories.General
{
    public interface ICountryConfigrationRepo : IGenericAuditRepository<CountryConfigration, int>
    {
        void EditCountryConfigration(CountryConfigration entity);
        void RemoveCountryConfigration(int id);
    }
}
