using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicAuthorOrderAppService : ILogData
    {
        AcademicAuthorOrderDto GetById(int id);
        IList<AcademicAuthorOrderDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicAuthorOrderDto model, int id = 0);
        int Remove(int id);
    }
}
