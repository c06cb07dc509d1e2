// Stand-in for the maker's exception handler (not served by any registry): turns an exception into
// an error response carrying its message.
using DALTATO.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace SharedKernel.Global.Exceptions
{
    public static class DALTATOException
    {
        public static Task<IActionResult> GetException(Exception exception)
        {
            int status = exception switch
            {
                NotExistException => StatusCodes.Status404NotFound,
                ConflictException => StatusCodes.Status409Conflict,
                CustomException => StatusCodes.Status400BadRequest,
                _ => StatusCodes.Status500InternalServerError
            };
            IActionResult result = new ObjectResult(new { message = exception.Message }) { StatusCode = status };
            return Task.FromResult(result);
        }
    }
}
