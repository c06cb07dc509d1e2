/*
 * Lists three working-hour options numbered from 1, so the enum's default zero matches none of
 * them.
 */
namespace DAL.Workflow
{
    public enum WorkingHourExchange
    {
        WorkingHoursMustBeCompleted = 1,
        WorkingHoursMustNotBeCompleted = 2,
        ActualWorkingHours = 3,
    }
}
