/*
 * Exception that carries the message plus the name of the failing property, which only subclasses
 * can set later.
 */
using System;

namespace Solrifen.BLL.Logic
{
    public class ValidationException : Exception
    {
        public string Property { get; protected set; }

        public ValidationException(string message, string prop) : base(message)
        {
            Property = prop;
        }
    }
}
