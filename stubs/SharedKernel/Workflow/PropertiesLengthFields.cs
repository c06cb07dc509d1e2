// Stand-in for the maker's SharedKernel (not served by any registry): the column lengths shared
// by the lookup tables.
namespace SharedKernel.Workflow
{
    public static class PropertiesLengthFields
    {
        public const int NameMaxLength = 100;
        public const int Arabic_NameMaxLength = 100;
    }
}
