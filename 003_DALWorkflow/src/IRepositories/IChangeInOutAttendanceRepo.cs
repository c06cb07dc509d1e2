/*
 * Reads raw time-check in/out records, filtered by acting user, employee, section and date range
 * or by a list of serial ids. It writes edited records back and reports the outcome as a bool.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IChangeInOutAttendanceRepo : IDisposable
    {
        List<TimeCheckPureModel> GetTimeCheckInOutPureData(int actionBy, int? employeeCode, string sectionCode, DateTime? srchFromDate, DateTime? srchToDate);
        List<TimeCheckPureModel> GetTimeCheckPureBySerialAuto(List<int> serialAutoList);
        bool UpdateTimeCheckInOutPureData(int actionBy, List<TimeCheckPureModel> model);
    }
}
