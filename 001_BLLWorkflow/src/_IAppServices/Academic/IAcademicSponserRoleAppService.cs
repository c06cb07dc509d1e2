using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicSponserRoleAppService : ILogData
    {
        AcademicSponserRoleDto GetById(int id);
        IList<AcademicSponserRoleDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicSponserRoleDto model, int id = 0);
        int Remove(int id);
    }
}
