using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicSubmissionStatusAppService : ILogData
    {
        AcademicSubmissionStatusDto GetById(int id);
        IList<AcademicSubmissionStatusDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicSubmissionStatusDto model, int id = 0);
        int Remove(int id);
    }
}
