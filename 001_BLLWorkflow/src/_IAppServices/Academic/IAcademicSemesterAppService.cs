using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicSemesterAppService : ILogData
    {
        AcademicSemesterDto GetById(int id);
        IList<AcademicSemesterDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicSemesterDto model, int id = 0);
        int Remove(int id);
    }
}
