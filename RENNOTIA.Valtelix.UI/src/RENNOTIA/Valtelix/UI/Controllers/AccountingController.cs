/*
 * Builds a turnover report model with preset From and To values and renders it as this action's
 * page.
 */
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.UI.Controllers;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.UI.Controllers
{
    public partial class AccountingController : Controller
    {
        public IActionResult ReportTurnover()
        {
            // The page always opens with From 0 and To 2.
            var model = new AccountingReportTurnover
            {
                From = 0,
                To = 2
            };
            // By MVC convention this renders the view named ReportTurnover.
            return View(model);
        }
    }
}
