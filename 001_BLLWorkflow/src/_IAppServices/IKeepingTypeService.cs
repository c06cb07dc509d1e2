/*
 * Declares reading, searching, saving and removing keeping types.
 */
using Models.Workflow;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IKeepingTypeService : ILogData
    {
        KeepingTypeOutDto GetById(int id);

        List<KeepingTypeListDto> GetAll();

        /// <summary>
        /// The id defaults to 0 when omitted, so one method covers both call forms.
        /// </summary>
        int Save(KeepingTypeDto model, int id = 0);

        void Remove(int id);
        List<KeepingTypeOutDto> GetAllSearch(QuickSearchDto search);
    }
}
