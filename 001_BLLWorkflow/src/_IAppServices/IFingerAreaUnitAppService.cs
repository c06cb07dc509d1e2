/*
 * Declares listing the finger area units of one project, plus int-returning add, edit and delete
 * operations on single units.
 */
using DAL.Workflow.Models;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IFingerAreaUnitAppService : ILogData
    {
        List<FingerAreaUnitModel> GetAllByProjectCode(int fingerAreaProjectCode);
        int Add(FingerAreaUnitModel model);
        int Edit(FingerAreaUnitModel model);
        int Delete(int id);
    }
}
