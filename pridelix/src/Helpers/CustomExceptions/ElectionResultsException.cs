/*
 * An election-results error that carries only a message, with no inner exception.
 */
using System;

namespace pridelix.Helpers.CustomExceptions
{
    public class ElectionResultsException : Exception
    {
        public ElectionResultsException(string message) : base(message)
        {
        }
    }
}
