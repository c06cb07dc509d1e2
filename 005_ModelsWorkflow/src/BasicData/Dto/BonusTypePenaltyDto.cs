/*
 * Links one bonus type to one penalty category by code and carries the category's display name.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class BonusTypePenaltyDto
    {
        public int BonusTypePenaltyCode { get; set; }
        public int BonusTypeCode { get; set; }
        public int PenaltyCategoryCode { get; set; }
        public string PenaltyCategoryName { get; set; }
    }
}
