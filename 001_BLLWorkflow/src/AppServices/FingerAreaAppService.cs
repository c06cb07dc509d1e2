/*
 * Keeps finger areas, which are polygons of latitude and longitude corners, together with the
 * employees assigned to them and employees' check-ins against them. Location matching runs in
 * memory through IsInside on corner lists built from the stored points. It finds the area of a
 * check-in sent without one, and it finds a region. New areas are numbered by serial number and
 * committed once to get their codes before their project links are added in a second commit.
 * SearchEmployees holds the shared employee filter, and names follow the current language, Arabic
 * or English.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.General;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Finger areas (the places employees may check in from the mobile app), their check-ins and
    /// the employees assigned to them.
    /// </summary>
    public class FingerAreaAppService : IFingerAreaAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public FingerAreaAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Read again on each use; methods that project a list read it once into a local.
        /// </summary>
        private static bool IsArabic => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

        /// <summary>
        /// True when the point lies inside the polygon of the given corners (ray casting).
        /// </summary>
        private static bool IsInside(double latitude, double longitude, List<(double Latitude, double Longitude)> corners)
        {
            bool inside = false;
            // j starts at the last corner, so the first edge tested closes the polygon from the
            // last corner back to the first.
            for (int i = 0, j = corners.Count - 1; i < corners.Count; j = i++)
            {
                // Longitude serves as the vertical axis. An edge counts when its ends lie on
                // opposite sides of the point's longitude, and the point toggles when it lies
                // below the edge's latitude at that longitude. Because the ends straddle, their
                // longitudes differ and the division is never by zero. Example: with corners
                // (0,0), (0,10), (10,10), (10,0) and point (5,5), the edge at latitude 0 crosses
                // at 0 and does not toggle, while the edge at latitude 10 crosses at 10 and
                // toggles once, so the point is inside.
                if ((corners[i].Longitude > longitude) != (corners[j].Longitude > longitude)
                    && latitude < (corners[j].Latitude - corners[i].Latitude) * (longitude - corners[i].Longitude) / (corners[j].Longitude - corners[i].Longitude) + corners[i].Latitude)
                {
                    inside = !inside;
                }
            }
            // Fewer than three corners form no polygon and always give false.
            return corners.Count > 2 && inside;
        }

        #region Check-ins

        /// <summary>
        /// Stores the check-in. Without an area, the area is the employee's area whose polygon holds
        /// the point (none when outside all of them). An area with projects logs the check-in by
        /// project, and its projects come back for the employee to choose from.
        /// </summary>
        public FingerAreaProjectDetailDto AddFingerAreaCheckPointLog(FingerAreaCheckPointLogDto dto, int actionBy, DateTime actionDate)
        {
            var model = _mapper.Map<FingerAreaCheckPointLogModel>(dto);
            // An unset check time takes the action time.
            if (model.CheckDateTime == default)
                model.CheckDateTime = actionDate;

            if (!model.FingerAreaCode.HasValue)
            {
                // Only the areas the employee is assigned to are candidates.
                var employeeAreas = _unitOfWork.FingerAreaRepo.EmployeeFingerArea(model.EmployeeCode);
                // When areas overlap, the first candidate whose polygon holds the point wins. With
                // none, FingerAreaCode stays null and the check-in is still stored.
                model.FingerAreaCode = _unitOfWork.FingerAreaRepo.GetFingerAreaWithPointLst()
                    .Where(a => employeeAreas.Contains(a.FingerAreaCode))
                    .FirstOrDefault(a => IsInside(model.Latitude, model.Longitude, a.FingerAreaPoints.Select(p => (p.Latitude, p.Longitude)).ToList()))
                    ?.FingerAreaCode;
            }

            var projects = model.FingerAreaCode.HasValue
                ? _unitOfWork.FingerAreaRepo.GetFingerAreaProjectsByFingerAreaCode(model.FingerAreaCode.Value)
                : new List<FingerAreaProjectModel>();
            // An area with at least one project logs attendance by project; no area, or an area
            // without projects, does not.
            bool userAttendanceByProject = projects.Count > 0;

            int code = _unitOfWork.FingerAreaRepo.AddFingerAreaCheckPointLogModel(model, actionBy, userAttendanceByProject);

            return new FingerAreaProjectDetailDto
            {
                FingerAreaCheckPointLogCode = code,
                FingerAreaCode = model.FingerAreaCode,
                UserAttendanceByProject = userAttendanceByProject,
                FingerAreaProjects = _mapper.Map<List<FingerAreaProjectsDto>>(projects)
            };
        }

        public PagingResult<EmployeeFingerAreaPointDto> GetEmployeeFingerAreaPoint(EmployeeFingerAreaPointSearch search)
        {
            var list = _unitOfWork.FingerAreaRepo.GetEmployeeFingerAreaPoint(new EmployeeFingerAreaPointSearchDto
            {
                EmployeeCode = search.EmployeeCode,
                FingerAreaCode = search.FingerAreaCode,
                FromDate = search.FromDate,
                ToDate = search.ToDate
            });
            // The repository's whole list is mapped before ToPagingResult takes the page from it.
            return _mapper.Map<List<EmployeeFingerAreaPointDto>>(list).ToPagingResult(search);
        }

        public PagingResult<EmployeeFingerAreaPointDto> GetEmployeeFingerPrintOutSideArea(RequestSearchModel search)
        {
            var list = _unitOfWork.FingerAreaRepo.GetEmployeeFingerPrintOutSideArea(search);
            return _mapper.Map<List<EmployeeFingerAreaPointDto>>(list).ToPagingResult(search);
        }

        public bool EditFingerAreaCheckPointLog(FingerAreaCheckPointLogDto dto, int actionBy)
        {
            return _unitOfWork.FingerAreaRepo.EditFingerAreaCheckPointLogModel(actionBy, _mapper.Map<FingerAreaCheckPointLogModel>(dto));
        }

        public bool EditFingerAreaCheckPointLogList(List<FingerAreaCheckPointLogDto> dto, int actionBy)
        {
            return _unitOfWork.FingerAreaRepo.EditFingerAreaCheckPointLogList(actionBy, _mapper.Map<List<FingerAreaCheckPointLogModel>>(dto));
        }

        public bool SaveFingerAreaLogInProjects(FingerAreaLogInProjectDto dto, int actionBy)
        {
            return _unitOfWork.FingerAreaRepo.SaveFingerAreaLogInProjects(_mapper.Map<FingerAreaLogsModel>(dto), actionBy);
        }

        public List<FingerAreaLogsReturnLogInDto> GetFingerAreaLogInDuringDay(int? employeeCode, DateTime? Date)
        {
            return _mapper.Map<List<FingerAreaLogsReturnLogInDto>>(_unitOfWork.FingerAreaRepo.GetFingerAreaLogInDuringDay(employeeCode, Date));
        }

        public List<FingerAreaUnitDto> GetFingerAreaUnitByProjectCode(int fingerAreaProjectCode)
        {
            return _mapper.Map<List<FingerAreaUnitDto>>(_unitOfWork.FingerAreaRepo.GetFingerAreaUnitByProjectCode(fingerAreaProjectCode));
        }

        /// <summary>
        /// The region whose polygon holds the point, null when none does.
        /// </summary>
        public int? GetFingerAreaRegion(FingerAreaRegionDto fingerAreaRegion)
        {
            // All regions are loaded untracked with their points; when regions overlap, the first
            // one returned wins.
            return _unitOfWork.FingerAreaRegionRepo.GetAllQueryable().Include(r => r.FingerAreaRegionPoints).AsNoTracking().ToList()
                .FirstOrDefault(r => IsInside(fingerAreaRegion.Latitude, fingerAreaRegion.Longitude, r.FingerAreaRegionPoints.Select(p => (p.Latitude, p.Longitude)).ToList()))
                ?.FingerAreaRegionCode;
        }

        public void DeleteFingerAreaCheckPointLog(int fingerAreaLogId)
        {
            _unitOfWork.FingerAreaRepo.DeleteFingerAreaCheckPointLog(fingerAreaLogId);
        }

        /// <summary>
        /// True when the network is one of the active stored Wi-Fi networks.
        /// </summary>
        public bool CheckIsLogInFromWifiNetwork(string wifiNetworkName)
        {
            // A null or empty name gives false without a query; otherwise only an active network
            // with that name counts.
            return !string.IsNullOrEmpty(wifiNetworkName)
                && _unitOfWork.WifiNetworkRepo.GetAllQueryable().Any(w => w.IsActive && w.Name == wifiNetworkName);
        }

        #endregion

        #region Areas

        /// <summary>
        /// Quick search matches the text in either name; otherwise the name filters and the status
        /// (1 active, 2 inactive) that are given apply.
        /// </summary>
        public List<FingerAreaModel> GetAll(FingerAreaProjectsSerchModel searchModel)
        {
            var query = _unitOfWork.FingerAreaRepo.GetAllQueryable().AsNoTracking();

            // Quick search ignores the name filters and the status. Without quick search, a status
            // other than 1 or 2, such as 0, filters nothing.
            if (searchModel.IsQuickSearch)
            {
                if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
                    query = query.Where(a => a.Name.Contains(searchModel.SrchQuickSearch) || a.Arabic_Name.Contains(searchModel.SrchQuickSearch));
            }
            else
            {
                if (!string.IsNullOrEmpty(searchModel.SrchName))
                    query = query.Where(a => a.Name.Contains(searchModel.SrchName));
                if (!string.IsNullOrEmpty(searchModel.SrchArabicName))
                    query = query.Where(a => a.Arabic_Name.Contains(searchModel.SrchArabicName));
                if (searchModel.Status == 1)
                    query = query.Where(a => a.IsActive);
                if (searchModel.Status == 2)
                    query = query.Where(a => !a.IsActive);
            }

            // Areas come back in serial number order.
            return _mapper.Map<List<FingerAreaModel>>(query.OrderBy(a => a.SerialNo).ToList());
        }

        public FingerAreaModel GetById(int id)
        {
            // Null when the repository finds no such area; otherwise IsActive and SerialNo are
            // taken from the stored entity.
            var model = _unitOfWork.FingerAreaRepo.GetFingerAreaWithProjects(id);
            if (model == null)
                return null;

            var area = _unitOfWork.FingerAreaRepo.GetById(id);
            model.IsActive = area.IsActive;
            model.SerialNo = area.SerialNo;
            return model;
        }

        public List<EmployeeDto> GetEmployeesIdZInAreaByFingerAreaId(int id)
        {
            // Unlike SearchEmployees, no active filter applies here, so inactive employees
            // assigned to the area are returned too.
            var employeeCodes = _unitOfWork.FingerAreaRepo.GetFingerAreaEmployeeByFingerAreaCode(id).Select(e => e.EmployeeCode).ToList();
            var employees = _unitOfWork.EmployeeRepo.GetAllQueryable().AsNoTracking().Where(e => employeeCodes.Contains(e.EmployeeCode)).ToList();
            return _mapper.Map<List<EmployeeDto>>(employees);
        }

        /// <summary>
        /// Adds the area with its points and project links, numbered after the last serial number.
        /// Returns the new area's code.
        /// </summary>
        public int AddFingerArea(FingerAreaModel model)
        {
            // The new area's serial number follows the last one, for example 13 after 12. Its
            // points are built with code 0 and saved through the area's point list.
            var entity = NewArea(model, _unitOfWork.FingerAreaRepo.GetLastSerialNo() + 1);
            _unitOfWork.FingerAreaRepo.AddFingerArea(entity);
            // This commit gives the area its code, which the project links need before they are
            // added and committed.
            _unitOfWork.Commit();

            AddProjectLinks(entity.FingerAreaCode, model.FingerAreaProjects);
            _unitOfWork.Commit();
            return entity.FingerAreaCode;
        }

        /// <summary>
        /// Edits the area and replaces its points and project links with the given ones.
        /// </summary>
        public int EditFingerArea(FingerAreaModel model)
        {
            // A missing area throws CustomException with the no-data message.
            var original = _unitOfWork.FingerAreaRepo.GetById(model.FingerAreaCode) ?? throw new CustomException(CommonRes.MsgNoData);

            // The serial number is kept as stored.
            original.Name = model.Name;
            original.Arabic_Name = model.Arabic_Name;
            original.FingerAreaRegionCode = model.FingerAreaRegionCode;
            original.IsActive = model.IsActive;

            // Points are replaced wholesale; a null point list leaves the area with no points.
            _unitOfWork.FingerAreaRepo.RemoveFingerAreaPointsRange(original.FingerAreaPoints.ToList());
            _unitOfWork.FingerAreaRepo.AddFingerAreaPointsRange(NewPoints(original.FingerAreaCode, model.FingerAreaPoints));

            // Project links are replaced too; a null or empty project list removes all of them.
            _unitOfWork.FingerAreaProjectRepo.RemoveRange(LinksOfArea(original.FingerAreaCode));
            AddProjectLinks(original.FingerAreaCode, model.FingerAreaProjects);

            _unitOfWork.Commit();
            return original.FingerAreaCode;
        }

        /// <summary>
        /// Removes the area with its points, employees and project links; returns the number of
        /// rows removed.
        /// </summary>
        public int DeleteFingerArea(int id)
        {
            // Points, employee assignments, project links and then the area itself are removed in
            // one commit; check-in logs are not touched here.
            var entity = _unitOfWork.FingerAreaRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.FingerAreaRepo.RemoveFingerAreaPointsRange(entity.FingerAreaPoints.ToList());
            _unitOfWork.FingerAreaRepo.RemoveFingerAreaEmployeeRange(_unitOfWork.FingerAreaRepo.GetFingerAreaEmployeeByFingerAreaCode(id).ToList());
            _unitOfWork.FingerAreaProjectRepo.RemoveRange(LinksOfArea(id));
            _unitOfWork.FingerAreaRepo.RemoveFingerArea(entity);
            return _unitOfWork.Commit();
        }

        public List<FingerAreaModel> GetAllActiveAreaWithCode()
        {
            return _mapper.Map<List<FingerAreaModel>>(_unitOfWork.FingerAreaRepo.GetAllActiveArea().OrderBy(a => a.SerialNo).ToList());
        }

        public List<FingerAreaCodeAndShortNameDto> GetAllActiveAreaForLists()
        {
            // Read once for the projection below.
            bool arabic = IsArabic;
            return _unitOfWork.FingerAreaRepo.GetAllActiveArea().OrderBy(a => a.SerialNo)
                .Select(a => new FingerAreaCodeAndShortNameDto { FingerAreaCode = a.FingerAreaCode, ShortName = arabic ? a.Arabic_Name : a.Name })
                .ToList();
        }

        /// <summary>
        /// Adds every area of the list; returns how many were added.
        /// </summary>
        public int AddFingerAreaList(List<FingerAreaModel> models)
        {
            // Serial numbers run on from the last one, for example 6, 7 and 8 after 5 for three
            // areas; ToList runs the increments once.
            int serialNo = _unitOfWork.FingerAreaRepo.GetLastSerialNo();
            var entities = models.Select(m => NewArea(m, ++serialNo)).ToList();
            entities.ForEach(e => _unitOfWork.FingerAreaRepo.AddFingerArea(e));
            // Commit first so each new area has its code before its project links are added.
            _unitOfWork.Commit();

            // Entities and models share index order, so entity i gets the links of model i.
            for (int i = 0; i < models.Count; i++)
                AddProjectLinks(entities[i].FingerAreaCode, models[i].FingerAreaProjects);
            _unitOfWork.Commit();
            return entities.Count;
        }

        public int GetLastSerialNo()
        {
            return _unitOfWork.FingerAreaRepo.GetLastSerialNo();
        }

        private static FingerArea NewArea(FingerAreaModel model, int serialNo)
        {
            return new FingerArea
            {
                Name = model.Name,
                Arabic_Name = model.Arabic_Name,
                FingerAreaRegionCode = model.FingerAreaRegionCode,
                IsActive = model.IsActive,
                SerialNo = serialNo,
                FingerAreaPoints = NewPoints(0, model.FingerAreaPoints)
            };
        }

        private static List<FingerAreaPoint> NewPoints(int fingerAreaCode, List<FingerAreaPoint> points)
        {
            // Only the coordinates are copied, onto new rows for the given area code; a null list
            // gives no points.
            return (points ?? new List<FingerAreaPoint>())
                .Select(p => new FingerAreaPoint { FingerAreaCode = fingerAreaCode, Latitude = p.Latitude, Longitude = p.Longitude })
                .ToList();
        }

        private List<FingerAreaProjectDetail> LinksOfArea(int fingerAreaCode)
        {
            return _unitOfWork.FingerAreaProjectRepo.GetFingerAreaProjectDetails(fingerAreaCode);
        }

        private void AddProjectLinks(int fingerAreaCode, List<FingerAreaProjectModel> projects)
        {
            // Nothing is added for a null or empty project list.
            if (projects == null || projects.Count == 0)
                return;
            _unitOfWork.FingerAreaProjectRepo.AddRange(projects.Select(p => new FingerAreaProjectDetail { FingerAreaCode = fingerAreaCode, FingerAreaProjectsCode = p.FingerAreaProjectsCode }).ToList());
        }

        #endregion

        #region Employees

        /// <summary>
        /// The active employees matching the search (of the area when one is given), named in the
        /// current language; with a country given, only those whose HR status is active there.
        /// </summary>
        public List<EmployeeDto> GetEmployeesFilteres(EmployeeSearchDto employeeSearch, string country)
        {
            // Only active employees, through SearchEmployees.
            var employees = SearchEmployees(employeeSearch).ToList();

            // One status check runs per employee; an employee is dropped only when the check
            // returns false.
            if (!string.IsNullOrEmpty(country))
                employees = employees.Where(e => _unitOfWork.EmployeeRepo.CheckEmployeeHRActiveStatus(e.EmployeeCode, country, out _) != false).ToList();

            var list = _mapper.Map<List<EmployeeDto>>(employees);
            // English_Name falls back to Name, then Name becomes the name of the current language.
            // For example, Name X with no English name under English gives English_Name X and Name
            // X.
            list.ForEach(e => { e.English_Name ??= e.Name; e.Name = IsArabic ? e.Arabic_Name : e.English_Name; });
            return list;
        }

        /// <summary>
        /// Assigns the employees to the areas, skipping those already assigned; returns how many
        /// were added.
        /// </summary>
        public int SaveFingerAreaForEmployeeLst(List<FingerAreaEmployeeDto> fingerAreaEmployeeLst)
        {
            // All stored employee-area pairs are loaded untracked to compare against.
            var stored = _unitOfWork.FingerAreaRepo.GetAllFingerAreaEmployeeQueryable().AsNoTracking()
                .Select(e => new { e.EmployeeCode, e.FingerAreaCode }).ToList();

            // Pairs already stored are skipped, and a pair repeated in the list is added once with
            // the first entry's IsTracking. For example, with (4, 2) stored, a list of (4, 2), (4,
            // 3), (4, 3) adds only (4, 3).
            var added = fingerAreaEmployeeLst
                .Where(d => !stored.Any(s => s.EmployeeCode == d.EmployeeCode && s.FingerAreaCode == d.FingerAreaCode))
                .GroupBy(d => new { d.EmployeeCode, d.FingerAreaCode }).Select(g => g.First())
                .Select(d => new FingerAreaEmployee { EmployeeCode = d.EmployeeCode, FingerAreaCode = d.FingerAreaCode, IsTracking = d.IsTracking })
                .ToList();

            _unitOfWork.FingerAreaRepo.AddFingerAreaEmployeeRange(added);
            _unitOfWork.Commit();
            // An empty or fully stored list adds nothing, still commits, and returns 0.
            return added.Count;
        }

        /// <summary>
        /// The employees matching the search with the areas they are assigned to.
        /// </summary>
        public List<EmployeeFingerAreaDto> GetEmployeesFilteresForEdit(EmployeeSearchDto employeeSearch)
        {
            bool arabic = IsArabic;
            var employees = SearchEmployees(employeeSearch).ToList();
            var codes = employees.Select(e => e.EmployeeCode).ToList();
            var assigned = _unitOfWork.FingerAreaRepo.GetAllFingerAreaEmployeeQueryable().AsNoTracking()
                .Where(e => codes.Contains(e.EmployeeCode)).ToList();

            // Each employee gets the codes of all their assigned areas, and IsTracking is true
            // when any of those rows tracks; the name here has no English fallback.
            return employees.Select(e => new EmployeeFingerAreaDto
            {
                EmployeeCode = e.EmployeeCode,
                EmployeeName = arabic ? e.Arabic_Name : e.Name,
                PositionCode = e.PositionCode,
                FingerAreaCodes = assigned.Where(a => a.EmployeeCode == e.EmployeeCode).Select(a => a.FingerAreaCode).ToList(),
                IsTracking = assigned.Any(a => a.EmployeeCode == e.EmployeeCode && a.IsTracking)
            }).ToList();
        }

        /// <summary>
        /// Replaces the areas of each employee of the list with the given ones; returns the number
        /// of rows changed.
        /// </summary>
        public int EditFingerAreaForEmployeeLst(List<FingerAreaEmployeesPostDto> fingerAreaEmployeeLst)
        {
            // Every stored area row of each listed employee is removed, so an employee listed with
            // null or no area codes ends with none.
            var codes = fingerAreaEmployeeLst.Select(e => e.EmployeeCode).ToList();
            _unitOfWork.FingerAreaRepo.RemoveFingerAreaEmployeeRange(_unitOfWork.FingerAreaRepo.GetAllFingerAreaEmployeeQueryable()
                .Where(e => codes.Contains(e.EmployeeCode)).ToList());

            // Repeated area codes are added once, each row taking the employee's single IsTracking
            // value.
            _unitOfWork.FingerAreaRepo.AddFingerAreaEmployeeRange(fingerAreaEmployeeLst
                .SelectMany(e => (e.FingerAreaCodes ?? new List<int>()).Distinct()
                    .Select(area => new FingerAreaEmployee { EmployeeCode = e.EmployeeCode, FingerAreaCode = area, IsTracking = e.IsTracking }))
                .ToList());

            // The count covers both the removed and the added rows.
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Builds the filter lazily; nothing runs until the caller materializes it.
        /// </summary>
        private IQueryable<DAL.Workflow.Entities.Employee> SearchEmployees(EmployeeSearchDto search)
        {
            // Only active employees are searched.
            var query = _unitOfWork.EmployeeRepo.GetAllQueryable().AsNoTracking().Where(e => e.IsActive);

            if (search.EmployeeCode.HasValue)
                query = query.Where(e => e.EmployeeCode == search.EmployeeCode);
            // The name text matches either the English or the Arabic name.
            if (!string.IsNullOrEmpty(search.Name))
                query = query.Where(e => e.Name.Contains(search.Name) || e.Arabic_Name.Contains(search.Name));
            if (!string.IsNullOrEmpty(search.SectionCode))
                query = query.Where(e => e.SectionCode == search.SectionCode);
            if (!string.IsNullOrEmpty(search.DepartmentCode))
                query = query.Where(e => e.DepartmentCode == search.DepartmentCode);
            if (!string.IsNullOrEmpty(search.PositionCode))
                query = query.Where(e => e.PositionCode == search.PositionCode);
            if (search.FingerAreaCode.HasValue)
            {
                // With an area given, only employees assigned to it remain.
                var inArea = _unitOfWork.FingerAreaRepo.GetFingerAreaEmployeeByFingerAreaCode(search.FingerAreaCode.Value).Select(e => e.EmployeeCode).ToList();
                query = query.Where(e => inArea.Contains(e.EmployeeCode));
            }

            // Ordered by employee code.
            return query.OrderBy(e => e.EmployeeCode);
        }

        #endregion
    }
}
