/*
 * Stores one entry per onboarding check type for a new hire request. Each entry is tied to
 * WF_NewHireRequest by NewHireRequestCode and holds a checked flag, free notes and a shared
 * CreateModify audit value.
 */
using SharedKernel.Global.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// One check of the onboarding checklist of a new hire request.
    /// </summary>
    [Table("WF_NewHireOnboardingChecklist")]
    public class NewHireOnboardingChecklist
    {
        [Key]
        public int NewHireOnboardingChecklistCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int OnboardingChecklistTypeCode { get; set; }
        /// <summary>
        /// IsChecked is a non-nullable bool, so a check that was never answered reads as false.
        /// </summary>
        public bool IsChecked { get; set; }
        public string Notes { get; set; }
        public CreateModify Audit { get; set; }

        [ForeignKey("NewHireRequestCode")]
        public virtual WF_NewHireRequest NewHireRequestCodeNavigation { get; set; }
    }
}
