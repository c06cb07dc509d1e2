// Stand-in for the maker's framework exceptions (not served by any registry): a business rule refused the request.
using System;

namespace DALTATO.Exceptions
{
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
