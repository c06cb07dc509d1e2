/*
 * Bonus type with English and Arabic names, flags for active state and appraisal link, a display
 * name, and its list of penalty category links, which is null until assigned.
 */
using System.Collections.Generic;

namespace Models.Workflow.BasicData.Dto
{
    public class BonusTypeDto
    {
        public int BonusTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public bool IsRelatedToAppraisal { get; set; }
        public string BonusTypeName { get; set; }
        public List<BonusTypePenaltyDto> BonusTypePenalties { get; set; }
    }
}
