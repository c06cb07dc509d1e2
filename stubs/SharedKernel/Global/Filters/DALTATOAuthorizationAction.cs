// Stand-in for the maker's authorization filter (sign-in is not rebuilt): lets the request through.
using Microsoft.AspNetCore.Mvc.Filters;

namespace SharedKernel.Global.Filters
{
    public class DALTATOAuthorizationAction : ActionFilterAttribute
    {
    }
}
