// Stand-in for the maker's shared resource strings (not served by any registry): the messages the
// code names, in plain English.
namespace SharedKernel.Global.Resource
{
    public static class CommonRes
    {
        public static string MsgNoData => "No data found.";
    }
}
