using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicBeneficiaryTypeAppService : ILogData
    {
        AcademicBeneficiaryTypeDto GetById(int id);
        IList<AcademicBeneficiaryTypeDto> GetAll();
        /// <summary>
        /// An id of 0 inserts; any other id edits that row.
        /// </summary>
        int Save(AcademicBeneficiaryTypeDto model, int id = 0);
        int Remove(int id);
    }
}
