using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.Resource;
using SharedKernel.Global.Entities;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BLL.Workflow.AppServices.General
{
    public class FingerAreaProjectAppService : IFingerAreaProjectAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public FingerAreaProjectAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The project with the areas it is linked to and its units.
        /// </summary>
        public FingerAreaProjectFAPDto GetById(int id)
        {
            var entity = _unitOfWork.FingerAreaProjectRepo.GetById(id);
            if (entity == null)
                return null;

            var dto = _mapper.Map<FingerAreaProjectFAPDto>(entity);
            dto.FingerAreaCodes = _unitOfWork.FingerAreaProjectRepo.GetFingerAreaCodesByProject(id);
            dto.FingerAreaUnits = _mapper.Map<List<FingerAreaUnitDto>>(_unitOfWork.FingerAreaRepo.GetFingerAreaUnitByProjectCode(id));
            return dto;
        }

        public IList<FingerAreaProjectFAPDto> GetAll(int fingerAreaCode = 0)
        {
            return ToGrid(_unitOfWork.FingerAreaProjectRepo.GetAll(fingerAreaCode).ToList());
        }

        public List<FingerAreaProjectsDto> GetAll()
        {
            return _mapper.Map<List<FingerAreaProjectsDto>>(_unitOfWork.FingerAreaProjectRepo.GetAll());
        }

        public List<FingerAreaProjectFAPDto> GetAllSearch(DAL.Workflow.Models.FingerAreaProjectsSerchModel search)
        {
            return ToGrid(_unitOfWork.FingerAreaProjectRepo.GetAll(search));
        }

        /// <summary>
        /// An id of 0 adds the project with its area links and units; any other id edits it and
        /// replaces its area links. A cost center or project code used by another project is
        /// refused. Returns the project's code.
        /// </summary>
        public int Save(FingerAreaProjectFAPDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;
            int actionBy = this.LogData?.ActionBy ?? 0;

            var entity = _mapper.Map<FingerAreaProject>(model);
            entity.FingerAreaProjectsCode = id;
            entity.FingerAreaProjectDetails = (model.FingerAreaCodes ?? new List<int>()).Distinct()
                .Select(code => new FingerAreaProjectDetail { FingerAreaProjectsCode = id, FingerAreaCode = code }).ToList();

            if (!string.IsNullOrEmpty(entity.CostCenterCode) && _unitOfWork.FingerAreaProjectRepo.CheckUsedCostCenterInAnotherProject(entity))
                throw new CustomException(WorkflowCommonRes.MsgCostCenterUsedInAnotherProject);
            if (!string.IsNullOrEmpty(entity.ProjectCode) && _unitOfWork.FingerAreaProjectRepo.IsProjectCodeExist(entity))
                throw new CustomException(WorkflowCommonRes.MsgProjectCodeExist);

            if (id == 0)
            {
                entity.Audit = new CreateModify { CreatedBy = actionBy, CreationDate = DateTime.Now };
                entity.FingerAreaUnits = (model.FingerAreaUnits ?? new List<FingerAreaUnitDto>())
                    .Select(u => new FingerAreaUnit { UnitNumber = u.UnitNumber, UnitCode = u.UnitCode }).ToList();
                _unitOfWork.FingerAreaProjectRepo.Add(entity);
            }
            else
            {
                if (_unitOfWork.FingerAreaProjectRepo.GetById(id) == null)
                    throw new CustomException(CommonRes.MsgNoData);
                entity.Audit = new CreateModify { ModifiedBy = actionBy, ModificationDate = DateTime.Now };
                _unitOfWork.FingerAreaProjectRepo.Edit(entity);
            }

            _unitOfWork.Commit();
            return entity.FingerAreaProjectsCode;
        }

        /// <summary>
        /// Adds the projects of a CSV text file, one a line: project code, name, Arabic name, cost
        /// center code (a first line starting with "ProjectCode" is a header). Lines with a
        /// project code already stored are skipped. Returns how many projects were added.
        /// </summary>
        public int UploadProjectFile(byte[] bytes, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = this.LogData;

            var stored = _unitOfWork.FingerAreaProjectRepo.GetAll().Select(p => p.ProjectCode).ToList();
            var projects = new List<FingerAreaProject>();

            foreach (var cells in ReadCsv(bytes, "ProjectCode"))
            {
                string projectCode = Cell(cells, 0);
                if (string.IsNullOrEmpty(projectCode) || stored.Contains(projectCode))
                    continue;

                stored.Add(projectCode);
                projects.Add(new FingerAreaProject
                {
                    ProjectCode = projectCode,
                    Name = Cell(cells, 1),
                    ArabicName = Cell(cells, 2),
                    CostCenterCode = Cell(cells, 3),
                    IsActive = true,
                    Audit = new CreateModify { CreatedBy = actionBy, CreationDate = actionDate }
                });
            }

            _unitOfWork.FingerAreaProjectRepo.Add(projects);
            _unitOfWork.Commit();
            return projects.Count;
        }

        /// <summary>
        /// Adds the units of a CSV text file, one a line: project code, unit number, unit code (a
        /// first line starting with "ProjectCode" is a header). Lines of an unknown project or of
        /// a unit already stored are skipped. Returns how many units were added.
        /// </summary>
        public int UploadProjectUnitFile(byte[] bytes, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = this.LogData;

            var projects = _unitOfWork.FingerAreaProjectRepo.GetAll().Where(p => !string.IsNullOrEmpty(p.ProjectCode))
                .GroupBy(p => p.ProjectCode).ToDictionary(g => g.Key, g => g.First().FingerAreaProjectsCode);
            var units = new List<FingerAreaUnit>();

            foreach (var cells in ReadCsv(bytes, "ProjectCode"))
            {
                if (!projects.TryGetValue(Cell(cells, 0) ?? "", out int projectCode))
                    continue;

                var unit = new FingerAreaUnit { FingerAreaProjectCode = projectCode, UnitNumber = Cell(cells, 1), UnitCode = Cell(cells, 2) };
                if (_unitOfWork.FingerAreaProjectRepo.IsFingerAreaUnitsCodeExist(unit)
                    || units.Any(u => u.FingerAreaProjectCode == unit.FingerAreaProjectCode && u.UnitNumber == unit.UnitNumber && u.UnitCode == unit.UnitCode))
                    continue;

                units.Add(unit);
            }

            _unitOfWork.FingerAreaProjectRepo.Add(units);
            _unitOfWork.Commit();
            return units.Count;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _unitOfWork.FingerAreaProjectRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.FingerAreaProjectRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

        public bool IsFingerAreaUnitsCodeExist(DAL.Workflow.Models.FingerAreaUnitModel model)
        {
            return _unitOfWork.FingerAreaProjectRepo.IsFingerAreaUnitsCodeExist(_mapper.Map<FingerAreaUnit>(model));
        }

        private List<FingerAreaProjectFAPDto> ToGrid(List<FingerAreaProject> projects)
        {
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            var list = _mapper.Map<List<FingerAreaProjectFAPDto>>(projects);
            for (int i = 0; i < projects.Count; i++)
            {
                var costCenter = projects[i].CostCenter;
                list[i].CostCenterName = costCenter == null ? null : (arabic ? costCenter.Arabic_Name : costCenter.Name);
            }
            return list;
        }

        /// <summary>
        /// The cells of each non-empty line of the file, without a header line.
        /// </summary>
        private static IEnumerable<string[]> ReadCsv(byte[] bytes, string headerFirstCell)
        {
            using var reader = new StreamReader(new MemoryStream(bytes ?? Array.Empty<byte>()), Encoding.UTF8, true);
            bool first = true;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                var cells = line.Split(',').Select(c => c.Trim().Trim('"')).ToArray();
                if (first && string.Equals(cells[0], headerFirstCell, StringComparison.OrdinalIgnoreCase))
                {
                    first = false;
                    continue;
                }
                first = false;
                yield return cells;
            }
        }

        private static string Cell(string[] cells, int index)
        {
            return index < cells.Length && cells[index].Length > 0 ? cells[index] : null;
        }
    }
}
