using DAL.Workflow.Models;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
  public interface IChangeInOutAttendanceAppService
  {
    /// <summary>
    /// To get time check in/out data without any processing.
    /// </summary>
    /// <param name="actionBy"></param>
    /// <param name="employeeCode"></param>
    /// <param name="sectionCode"></param>
    /// <param name="srchFromDate"></param>
    /// <param name="srchToDate"></param>
    /// <returns></returns>
    List<TimeCheckPureModel> GetTimeCheckInOutPureData(int actionBy, int? employeeCode, string sectionCode, DateTime? srchFromDate, DateTime? srchToDate);

    /// <summary>
    /// Takes the whole edited list in one call along with the acting user. It reports the outcome
    /// as a bool rather than a count.
    /// </summary>
    bool UpdateTimeCheckInOutPureData(List<TimeCheckPureModel> dto, int actionBy);
  }
}
