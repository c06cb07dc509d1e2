using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicCoExtraCurricularLocationAppService : ILogData
    {
        AcademicCoExtraCurricularLocationDto GetById(int id);
        IList<AcademicCoExtraCurricularLocationDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicCoExtraCurricularLocationDto model, int id = 0);
        int Remove(int id);
    }
}
