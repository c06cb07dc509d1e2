// Stand-in for the maker's shared kernel (not served by any registry): the calendars a date is converted to.
namespace SharedKernel.Global.Entities
{
    public enum SystemCalendars
    {
        UmAlQura = 0,
        Hijri = 1
    }
}
