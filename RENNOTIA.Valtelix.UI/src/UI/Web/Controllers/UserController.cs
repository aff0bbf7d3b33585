/*
 * Offers one parameterless GET action outside any area. SaveLoginLog builds a
 * GetLoginLogUserQuery, awaits it through the base Dispatcher, and converts the response with
 * ApplicationResult.
 */
using Application.DTOs.Basic.User.Queries;
using Application.DTOs.Documentation;
using Application.DTOs.Forecast.ForecastMoghayat;
using Microsoft.AspNetCore.Mvc;
using UI.Web.Core;
using UI.Web.Core.Attribute;
using UI.Web.Core.Enum;
using UI.Web.Filters;

namespace UI.Web.Controllers
{
    public class UserController : BaseController
    {
        [HttpGet]
        public async Task<ActionResult> SaveLoginLog()
        {
            var query=new GetLoginLogUserQuery();
            var response = await Dispatcher.SendAsync(query);
            return ApplicationResult(response);
        }
    }
}
