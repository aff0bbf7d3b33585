/*
 * Serves bank-safe maintenance for the Treasury area. A page action returns the list view. Each
 * data action wraps its input in one command or query, awaits it through the base Dispatcher, and
 * passes the response to base ApplicationResult.
 */
using Application.DTOs.Treasury.BankSafe.Commands;
using Application.DTOs.Treasury.BankSafe.Queries;
using Microsoft.AspNetCore.Mvc;
using UI.Web.Core;
using UI.Web.Core.Attribute;
using UI.Web.Core.DTO;
using UI.Web.Core.Enum;
using UI.Web.Filters;

namespace UI.Web.Areas.Treasury.Controllers
{
    [Area("Treasury")]
     public class BankAccountController : BaseController
    {
        #region Bank
        [HttpGet]
        [Access(Feature = EFeature.BankSafe, SubSystem = ESubSystem.Treasury)]
        public ActionResult BankAccountList()
        {
            return View();
        }

        /// <summary>
        /// The DTO comes from the JSON body, and create and update share the same BankSafeDto
        /// shape. Unlike the POS actions, this action has no IsSuccess check, so failures also go
        /// through ApplicationResult.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> CreateBankSafe([FromBody] BankSafeDto request)
        {
            var command = new CreateBankSafeCommand(request);
            var response = await base.Dispatcher.SendAsync(command);
            return base.ApplicationResult(response);
        }

        [HttpPost]
        public async Task<ActionResult> UpdateBankSafe([FromBody] BankSafeDto request)
        {
            var command = new UpdateBankSafeCommand(request);
            var response = await base.Dispatcher.SendAsync(command);
            return base.ApplicationResult(response);
        }

        /// <summary>
        /// Model binding takes the id from the route or the query string, and the action passes it
        /// on as given.
        /// </summary>
        [HttpDelete]
        public async Task<ActionResult> DeleteBankSafe(int id)
        {
            var command = new DeleteBankSafeCommand(id);
            var response = await base.Dispatcher.SendAsync(command);
            return base.ApplicationResult(response);
        }

        [HttpGet]
        public async Task<ActionResult> GetAllBankSafeLookUp()
        {
            var query = new GetAllBankSafeLookUpQuery();
            var response = await Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }
        #endregion
    }
}
