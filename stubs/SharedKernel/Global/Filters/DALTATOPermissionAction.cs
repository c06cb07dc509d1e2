// Stand-in for the maker's permission filter (sign-in and permissions are not rebuilt): it names
// the screen code an action needs and lets the request through.
using Microsoft.AspNetCore.Mvc.Filters;

namespace SharedKernel.Global.Filters
{
    public class DALTATOPermissionAction : ActionFilterAttribute
    {
        public DALTATOPermissionAction(int screenCode)
        {
            ScreenCode = screenCode;
        }

        public int ScreenCode { get; }
    }
}
