/*
 * A generic result envelope holding a success flag, an error message and a result list.
 * Constructors that take only a value or a list mark success, and those that take a message mark
 * failure. The parameterless constructor reports success and leaves Results null.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub
{
    public class ZennenexResultDto<T>
    {
        public bool IsSuccessfull { get; set; }
        public string ErrorMessage { get; set; }
        public List<T> Results { get; set; }

        public ZennenexResultDto()
        {
            IsSuccessfull = true;
        }

        /// <summary>
        /// When called with a null result, this leaves Results as an empty list rather than null.
        /// </summary>
        public ZennenexResultDto(T result)
        {
            IsSuccessfull = true;
            SetResults(result);
        }

        public ZennenexResultDto(List<T> listResult)
        {
            IsSuccessfull = true;
            SetResults(listResult);
        }

        public ZennenexResultDto(string errorMessage)
        {
            IsSuccessfull = false;
            ErrorMessage = errorMessage;
        }

        public ZennenexResultDto(string errorMessage, List<T> listResult)
        {
            IsSuccessfull = false;
            ErrorMessage = errorMessage;
            SetResults(listResult);
        }

        private void SetResults(T result)
        {
            if (Results == null)
            {
                Results = new List<T>();
            }

            if (result != null)
            {
                Results.Add(result);
            }
        }

        /// <summary>
        /// Assigns the caller's list object itself, so later changes to that list show here. A null
        /// list leaves an empty one in place.
        /// </summary>
        private void SetResults(List<T> listResult)
        {
            if (Results == null)
            {
                Results = new List<T>();
            }

            if (listResult != null)
            {
                Results = listResult;
            }
        }
    }

    public class ZennenexDefaultResult
    { }
}
