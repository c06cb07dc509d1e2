using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicAgencyTypeAppService : ILogData
    {
        AcademicAgencyTypeDto GetById(int id);
        IList<AcademicAgencyTypeDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicAgencyTypeDto model, int id = 0);
        int Remove(int id);
    }
}
