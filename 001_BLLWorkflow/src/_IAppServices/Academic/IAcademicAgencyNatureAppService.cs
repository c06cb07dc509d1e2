using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicAgencyNatureAppService : ILogData
    {
        AcademicAgencyNatureDto GetById(int id);
        IList<AcademicAgencyNatureDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicAgencyNatureDto model, int id = 0);
        int Remove(int id);
    }
}
