/*
 * Builds a one-sided audit stamp: CreateFactory fills either the created pair or the modified pair
 * and leaves the other pair null.
 */
using System;

namespace Models.Workflow
{
    /// <summary>
    /// The caller and time of a save, as insert audit (created) or modification audit (modified).
    /// </summary>
    public class CreateModifyDto
    {
        public enum FillOptions
        {
            InsertRecord,
            ModifiedRecord
        }

        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public static CreateModifyDto CreateFactory(int actionBy, DateTime actionDate, FillOptions fillOptions)
        {
            var dto = new CreateModifyDto();
            // Only InsertRecord fills the created pair; every other value, including an undefined
            // cast such as (FillOptions)5, falls to the modified branch. For example,
            // CreateFactory(7, now, ModifiedRecord) gives ModifiedBy 7 and CreatedBy null.
            if (fillOptions == FillOptions.InsertRecord)
            {
                dto.CreatedBy = actionBy;
                dto.CreationDate = actionDate;
            }
            else
            {
                dto.ModifiedBy = actionBy;
                dto.ModificationDate = actionDate;
            }
            return dto;
        }
    }
}
