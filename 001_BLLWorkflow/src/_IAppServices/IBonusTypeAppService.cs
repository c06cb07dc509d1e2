/*
 * Contract for bonus type lookups, search, save, removal and penalty queries. The static using of
 * BonusTypeDto lets its nested BonusTypePenaltyDto be named unqualified. The contract extends
 * ILogData, so implementations carry log data.
 */
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using System.Collections.Generic;
using static Models.Workflow.BasicData.Dto.BonusTypeDto;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow._IAppServices
{
    public interface IBonusTypeAppService : ILogData
    {

        BonusTypeDto GetById(int id);

        IList<BonusTypeDto> GetAll();

        List<BonusTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(BonusTypeDto model, int id = 0);

        int Remove(int id);

        BonusTypeDto GetBonusTypeByCode(int id);

        List<BonusTypeDto> GetBonusTypes();

        List<BonusTypePenaltyDto> GetBonusTypePenalty(int? bonusTypeCode);

        int GetBonusTypesRelatedToAppraisal();
    }
}
