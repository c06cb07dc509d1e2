/*
 * Reads and writes bonus types together with the penalty categories linked to them. GetById
 * attaches a type's penalties through GetBonusTypePenalty, which fills in category names from a
 * single batch lookup. Save writes the type and commits first, so the type's code is set, and only
 * then replaces its penalty links and commits again. Every write first copies the
 * controller-filled LogData into the unit of work, and names shown to users are chosen by the
 * current language.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.BasicData;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class BonusTypeAppService : IBonusTypeAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public BonusTypeAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public BonusTypeDto GetById(int id)
        {
            // An unknown id returns null instead of throwing, and the penalty lookup is skipped.
            var model = _unitOfWork.BonusTypeRepo.GetById(id);
            if (model == null)
                return null;

            var dto = _mapper.Map<BonusTypeDto>(model);
            dto.BonusTypePenalties = GetBonusTypePenalty(id);
            return dto;
        }

        public IList<BonusTypeDto> GetAll()
        {
            return _mapper.Map<List<BonusTypeDto>>(_unitOfWork.BonusTypeRepo.GetAll());
        }

        public List<BonusTypeDto> GetAllSearch(QuickSearchDto search)
        {
            var allData = _unitOfWork.BonusTypeRepo.GetAll();

            // Both the flag and a non-empty text are needed; otherwise every type is returned.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                // Null names are treated as empty text. The code is matched as text, so searching
                // "12" also finds types 112 and 120.
                allData = allData.Where(x => (x.Name ?? "").Contains(search.SrchQuickSearch)
                || (x.Arabic_Name ?? "").Contains(search.SrchQuickSearch)
                || x.BonusTypeCode.ToString().Contains(search.SrchQuickSearch));
            }

            return _mapper.Map<List<BonusTypeDto>>(allData.ToList());
        }

        /// <summary>
        /// An id of 0 adds a new type; any other id edits it. A given penalty list replaces the
        /// penalty categories linked to the type. Returns the type's code.
        /// </summary>
        public int Save(BonusTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<BonusType>(model);
            // The id parameter overrides the dto's code: 0 adds a new type, and any other value
            // edits that type.
            entity.BonusTypeCode = id;

            if (id == 0)
            {
                _unitOfWork.BonusTypeRepo.Add(entity);
            }
            else
            {
                // A missing id throws CustomException with MsgNoData before any edit is attempted.
                if (_unitOfWork.BonusTypeRepo.GetById(id) == null)
                    throw new CustomException(CommonRes.MsgNoData);
                _unitOfWork.BonusTypeRepo.Edit(entity);
            }
            // This commit comes before the penalties so that entity.BonusTypeCode, used next,
            // holds the saved type's code.
            _unitOfWork.Commit();

            // Only a null list skips the call; an empty list is still passed to
            // ReplaceBonusTypePenalty.
            if (model.BonusTypePenalties != null)
            {
                _unitOfWork.BonusTypeRepo.ReplaceBonusTypePenalty(entity.BonusTypeCode, _mapper.Map<List<BonusTypePenalty>>(model.BonusTypePenalties));
                // This is a second, separate commit. If it fails, the type written by the first
                // commit stays saved.
                _unitOfWork.Commit();
            }

            return entity.BonusTypeCode;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // An unknown id throws CustomException before anything is removed.
            var entity = _unitOfWork.BonusTypeRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.BonusTypeRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

        public BonusTypeDto GetBonusTypeByCode(int id)
        {
            // Unlike GetById, there is no null check here and no penalties are loaded.
            return _mapper.Map<BonusTypeDto>(_unitOfWork.BonusTypeRepo.GetBonusTypeByCode(id));
        }

        /// <summary>
        /// The active types, named in the current language.
        /// </summary>
        public List<BonusTypeDto> GetBonusTypes()
        {
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            // Only active types are kept. BonusTypeName is set after mapping, from whichever of
            // the two names fits the language.
            var list = _mapper.Map<List<BonusTypeDto>>(_unitOfWork.BonusTypeRepo.GetBonusTypes().Where(x => x.IsActive).ToList());
            list.ForEach(x => x.BonusTypeName = arabic ? x.Arabic_Name : x.Name);
            return list;
        }

        /// <summary>
        /// The penalty categories linked to the type (to every type when the code is null), with
        /// each category's name in the current language.
        /// </summary>
        public List<BonusTypePenaltyDto> GetBonusTypePenalty(int? bonusTypeCode)
        {
            var penalties = _mapper.Map<List<BonusTypePenaltyDto>>(_unitOfWork.BonusTypeRepo.GetBonusTypePenalty(bonusTypeCode).ToList());
            // Category names are fetched in one call for the distinct codes and indexed by code,
            // instead of one lookup per penalty.
            var categories = _unitOfWork.BonusTypeRepo.GetpenaltyCategory(penalties.Select(p => p.PenaltyCategoryCode).Distinct().ToList())
                .ToDictionary(c => c.PenaltyCategoryCode);
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

            foreach (var penalty in penalties)
            {
                // A penalty whose category is not returned keeps the name it got from mapping.
                if (categories.TryGetValue(penalty.PenaltyCategoryCode, out var category))
                    penalty.PenaltyCategoryName = arabic ? category.Arabic_Name : category.Name;
            }

            return penalties;
        }

        public int GetBonusTypesRelatedToAppraisal()
        {
            return _unitOfWork.BonusTypeRepo.GetBonusTypesRelatedToAppraisal();
        }
    }
}
