namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The kind of a date; the Hijri value is the Umm al-Qura calendar of DateUtilities.ConvertDateToHijri.
    /// </summary>
    public enum DateType
    {
        Hijri = 0,
        Gregorian = 1
    }
}
