using System;

namespace RENNOTIA.Valtelix.Application.Exceptions
{
    /// <summary>
    /// Exception type for app specific exceptions
    /// </summary>
    public class BadRequestException : ApplicationException
    {
        /// <summary>
        /// The message is passed on unchanged and becomes the exception text.
        /// </summary>
        public BadRequestException(string message)
            : base(message) { }
    }
}
