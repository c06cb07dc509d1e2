/*
 * Lists, searches, saves and removes salary bands (Basis rows), mapping them to and from
 * BasisConfigurationDto with AutoMapper. Each write first hands the controller-filled LogData to
 * the unit of work, then calls the repository and commits right away. Reads use AsNoTracking, so
 * the rows they return are not tracked for later edits. GetAssignmentRequestBandSalary projects
 * only the active bands into a lighter list, picking each name by the current language.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    public class BasisConfigurationAppService : IBasisConfigurationAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public BasisConfigurationAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<BasisConfigurationDto> GetByIdAsync(int id)
        {
            // There is no not-found check here, unlike in SaveAsync and RemoveAsync.
            return _mapper.Map<BasisConfigurationDto>(await _unitOfWork.BasisConfigurationRepo.GetByIdAsync(id));
        }

        public List<BasisConfigurationDto> GetAll()
        {
            // AsNoTracking and ToList run on the value GetAllAsync returns, so the query executes
            // synchronously despite the method name.
            return _mapper.Map<List<BasisConfigurationDto>>(_unitOfWork.BasisConfigurationRepo.GetAllAsync().AsNoTracking().ToList());
        }

        /// <summary>
        /// Quick search matches the text in either name; otherwise the name and active filters
        /// that are given apply.
        /// </summary>
        public List<BasisConfigurationDto> GetAllSearch(BasisConfigurationSearchDto search)
        {
            // The filters compose on the untracked query and run only at the final ToList.
            var allData = _unitOfWork.BasisConfigurationRepo.GetAllAsync().AsNoTracking();

            // Quick search ignores SrchName and SrchIsActive entirely. An empty quick text returns
            // every band.
            if (search.IsQuickSearch)
            {
                if (!string.IsNullOrEmpty(search.SrchQuickSearch))
                    allData = allData.Where(x => x.Name.Contains(search.SrchQuickSearch) || x.Arabic_Name.Contains(search.SrchQuickSearch));
            }
            else
            {
                if (!string.IsNullOrEmpty(search.SrchName))
                    allData = allData.Where(x => x.Name.Contains(search.SrchName) || x.Arabic_Name.Contains(search.SrchName));
                // A null SrchIsActive returns both active and inactive bands.
                if (search.SrchIsActive.HasValue)
                    allData = allData.Where(x => x.IsActive == search.SrchIsActive.Value);
            }

            return _mapper.Map<List<BasisConfigurationDto>>(allData.ToList());
        }

        /// <summary>
        /// An id of 0 adds a new band; any other id edits it. Returns the band's code.
        /// </summary>
        public async Task<int> SaveAsync(BasisConfigurationDto model, int id = 0)
        {
            // LogData is handed to the unit of work before any write, so the change is logged with
            // the caller's data.
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<Basis>(model);
            // The id parameter overrides any BandCode in the dto: 0 makes a new row, and any other
            // value names the row to edit.
            entity.BandCode = id;

            if (id == 0)
            {
                await _unitOfWork.BasisConfigurationRepo.AddAsync(entity);
            }
            else
            {
                // A missing id throws CustomException with MsgNoData before any edit is attempted.
                if (await _unitOfWork.BasisConfigurationRepo.GetByIdAsync(id) == null)
                    throw new CustomException(CommonRes.MsgNoData);
                await _unitOfWork.BasisConfigurationRepo.EditAsync(entity);
            }

            _unitOfWork.Commit();
            // After an add this is the key the row received when committed; after an edit it is
            // the id that was passed in.
            return entity.BandCode;
        }

        /// <summary>
        /// An id of 0 adds every band of the list; any other id edits them. Returns the number of
        /// rows saved.
        /// </summary>
        public async Task<int> SaveListAsync(List<BasisConfigurationDto> model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;

            var entities = _mapper.Map<List<Basis>>(model);

            if (id == 0)
            {
                // Keys are zeroed on add so each row gets a new one. The id parameter only chooses
                // between add and edit, and is never written to the rows.
                entities.ForEach(x => x.BandCode = 0);
                await _unitOfWork.BasisConfigurationRepo.AddListAsync(entities);
            }
            else
            {
                // On edit each dto's own BandCode picks its row, and unlike SaveAsync there is no
                // per-row existence check.
                await _unitOfWork.BasisConfigurationRepo.EditListAsync(entities);
            }

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// The active bands with their salary range, named in the current language.
        /// </summary>
        public Task<List<BasisDto>> GetAssignmentRequestBandSalary()
        {
            // The language is read once, outside the query, so the projection only compares a
            // captured bool.
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            // The filter and projection are part of the query itself. The task from ToListAsync is
            // returned as is, for the caller to await.
            return _unitOfWork.BasisConfigurationRepo.GetAllAsync().AsNoTracking().Where(x => x.IsActive)
                .Select(x => new BasisDto
                {
                    BandCode = x.BandCode,
                    BandName = arabic ? x.Arabic_Name : x.Name,
                    MinSalary = x.MinSalary,
                    MaxSalary = x.MaxSalary
                }).ToListAsync();
        }

        public async Task<int> RemoveAsync(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // An unknown id throws CustomException before anything is removed.
            var entity = await _unitOfWork.BasisConfigurationRepo.GetByIdAsync(id) ?? throw new CustomException(CommonRes.MsgNoData);

            await _unitOfWork.BasisConfigurationRepo.RemoveAsync(entity);
            return _unitOfWork.Commit();
        }
    }
}
