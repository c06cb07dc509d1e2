using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicAwardTypeAppService : ILogData
    {
        AcademicAwardTypeDto GetById(int id);
        IList<AcademicAwardTypeDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicAwardTypeDto model, int id = 0);
        int Remove(int id);
    }
}
