/*
 * Reads and edits attendance check-in/out records, passing queries straight to the unit of work's
 * repository. An update first loads the stored rows matching the incoming serial numbers. It then
 * runs the closing-period check, with code 6, on each matched row's stored and new dates before
 * handing the whole list to the repository.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class ChangeInOutAttendanceAppService : WFCommonRequestFunctions, IChangeInOutAttendanceAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public ChangeInOutAttendanceAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Null filters are passed through to the repository unchanged.
        /// </summary>
        public List<TimeCheckPureModel> GetTimeCheckInOutPureData(int actionBy, int? employeeCode, string sectionCode, DateTime? srchFromDate, DateTime? srchToDate)
        {
            return _unitOfWork.ChangeInOutAttendanceRepo.GetTimeCheckInOutPureData(actionBy, employeeCode, sectionCode, srchFromDate, srchToDate);
        }

        public bool UpdateTimeCheckInOutPureData(List<TimeCheckPureModel> dto, int actionBy)
        {
            // One lookup covers every incoming serial; entries with no stored match skip
            // validation but are still sent to the update.
            var timeCheckPures = _unitOfWork.ChangeInOutAttendanceRepo.GetTimeCheckPureBySerialAuto(dto.Select(p => p.SerialAuto).ToList());


            dto.ForEach(p =>
            {
                if (timeCheckPures.Any(x => x.SerialAuto == p.SerialAuto))
                {
                    // Checks both the stored date and the edited one, so a record can be moved
                    // neither out of nor into a closed period.
                    ValidateClosingRequest(6, timeCheckPures.FirstOrDefault(x => x.SerialAuto == p.SerialAuto).MyDate.GetValueOrDefault(), actionBy, true);
                    // A null new date leaves only the stored date checked.
                    if (p.MyDate.HasValue)
                        ValidateClosingRequest(6, p.MyDate.Value, actionBy, true);
                }

            });
            return _unitOfWork.ChangeInOutAttendanceRepo.UpdateTimeCheckInOutPureData(actionBy, dto);
        }

    }
}
