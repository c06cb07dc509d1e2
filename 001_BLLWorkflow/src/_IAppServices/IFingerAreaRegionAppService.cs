/*
 * Declares search, lookup and int-returning add, edit and delete operations for finger area
 * regions, plus a settable LogData property.
 */
using DAL.Workflow.Models;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IFingerAreaRegionAppService : ILogData
    {
        List<FingerAreaRegionModel> GetAll(FingerAreaProjectsSerchModel searchModel);
        FingerAreaRegionModel GetById(int id);
        int Add(FingerAreaRegionModel model);
        int Edit(FingerAreaRegionModel model);
        int Delete(int id);
    }
}
