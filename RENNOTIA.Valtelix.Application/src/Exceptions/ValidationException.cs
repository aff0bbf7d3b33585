/*
 * Exception that carries FluentValidation failures. The message is built from the failures before
 * the constructor body stores them in Errors. Each ErrorMessage is joined with a newline, and a
 * null message counts as an empty string. A null errors argument throws from Select before Errors
 * is set.
 */
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Exceptions
{
    /// <summary>
    /// Exception type for app specific exceptions
    /// </summary>
    public class ValidationException : ApplicationException
    {
        public IEnumerable<ValidationFailure> Errors { get; private set; }

        public ValidationException(IEnumerable<ValidationFailure> errors)
          : base(BuildErrorMessage(errors))
        {
            Errors = errors;
        }

        private static string BuildErrorMessage(IEnumerable<ValidationFailure> errors)
        {
            // Example: failures with messages "A" and null yield "A" followed by a newline and
            // nothing more.
            var arr = errors.Select(x =>
            {
                return (x.ErrorMessage ?? "");
            });

            return string.Join("\n", arr.ToArray());
        }
    }
}
