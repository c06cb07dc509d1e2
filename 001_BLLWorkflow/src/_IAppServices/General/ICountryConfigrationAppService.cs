/*
 * Declares country configuration maintenance with read, unpaged and paged listing, save with an
 * optional id, and remove. It adds a lookup by string country code that returns a list of custom
 * DTOs.
 */
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface ICountryConfigrationAppService : ILogData
    {
        CountryConfigrationDto GetById(int id);
        IList<CountryConfigrationDto> GetAllList();
        PagingResult<CountryConfigrationDto> GetAllSearch(QuickSearchDto search);
        void Save(CountryConfigrationDto model, int id = 0);
        List<CountryConfigrationCustomDto> GetCountryConfigrationsByCountry(string countryCode);
        void Remove(int id);
    }
}
