/*
 * Empty action filter attribute; it adds no behaviour and only marks targets.
 */
using Microsoft.AspNetCore.Mvc.Filters;

namespace Utils
{
    public class IgnoreUnitOfWork : ActionFilterAttribute
    {
    }
}
