using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicThesisTypeAppService : ILogData
    {
        AcademicThesisTypeDto GetById(int id);
        IList<AcademicThesisTypeDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicThesisTypeDto model, int id = 0);
        int Remove(int id);
    }
}
