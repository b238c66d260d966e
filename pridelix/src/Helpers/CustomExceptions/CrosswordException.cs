/*
 * A crossword error that carries only a message, with no inner exception.
 */
using System;

namespace pridelix.Helpers.CustomExceptions
{
    public class CrosswordException : Exception
    {
        public CrosswordException(string message) : base(message)
        {
        }
    }
}
