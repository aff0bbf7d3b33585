/*
 * Action filter attribute with no overrides; AutoLogin starts as true.
 */
using Microsoft.AspNetCore.Mvc.Filters;

namespace Utils
{
    public class NoAuthorized : ActionFilterAttribute
    {
        public bool AutoLogin { get; set; } = true;
    }
}
