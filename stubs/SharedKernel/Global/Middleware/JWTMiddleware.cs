// Stand-in for the maker's token check (sign-in is not rebuilt): passes every request on.
using Microsoft.AspNetCore.Http;
using System.Threading.Tasks;

namespace SharedKernel.Global.Middleware
{
    public class JWTMiddleware
    {
        private readonly RequestDelegate _next;

        public JWTMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public Task Invoke(HttpContext context) => _next(context);
    }
}
