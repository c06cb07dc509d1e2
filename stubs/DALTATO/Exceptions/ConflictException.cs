// Stand-in for the maker's framework exceptions (not served by any registry): the request conflicts with the data's state.
using System;

namespace DALTATO.Exceptions
{
    public class ConflictException : Exception
    {
        public ConflictException(string message) : base(message)
        {
        }
    }
}
