using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicActivityTypeAppService : ILogData
    {
        AcademicActivityTypeDto GetById(int id);
        IList<AcademicActivityTypeDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicActivityTypeDto model, int id = 0);
        int Remove(int id);
    }
}
