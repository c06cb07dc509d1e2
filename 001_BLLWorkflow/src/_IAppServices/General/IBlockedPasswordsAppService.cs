/*
 * Declares blocked-password maintenance: paged listing, read by id, save, delete, and a boolean
 * check of a password against the blocked words. Only ILogData is inherited, so there are no mail
 * members.
 */
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices.General
{
    public interface IBlockedPasswordsAppService : ILogData
    {
        PagingResult<BlockedPasswordsDto> GetAll(QuickSearchDto seach);
        BlockedPasswordsDto GetById(int id);
        void Save(BlockedPasswordsDto model);
        void Delete(int id);
        bool CheckIsPasswordContainsBlockedWord(string password);
    }
}
