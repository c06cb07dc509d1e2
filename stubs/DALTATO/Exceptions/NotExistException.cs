// Stand-in for the maker's framework exceptions (not served by any registry): the requested row does not exist.
using System;

namespace DALTATO.Exceptions
{
    public class NotExistException : Exception
    {
        public NotExistException(string message) : base(message)
        {
        }
    }
}
