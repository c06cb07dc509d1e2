/*
 * Declares client country maintenance: read by id, unpaged list, paged quick search, save with an
 * id that defaults to 0, and remove. Save and Remove return nothing.
 */
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface IClientCountryAppService : ILogData
    {
        ClientCountryDto GetById(int id);
        IList<ClientCountryDto> GetAllList();
        PagingResult<ClientCountryDto> GetAllSearch(QuickSearchDto search);
        void Save(ClientCountryDto model, int id = 0);
        void Remove(int id);

    }
}
