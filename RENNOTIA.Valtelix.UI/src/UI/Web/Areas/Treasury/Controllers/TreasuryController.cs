/*
 * Serves the Treasury area's POS and POS-balance screens. Two page actions return views. The other
 * actions turn request data into a command or query, await it through the base Dispatcher, and
 * pass the response to base ApplicationResult. Create and update actions first check IsSuccess,
 * and on failure they answer through JsonError with only the message and status. No state is kept
 * between calls, so each action stands alone and the client may call them in any order.
 */
using Application.Contracts.Implementations.Prohibition;
using Application.Contracts.Implementations.ProhibitionOperation;
using Application.DTOs.Documentation;
using Application.DTOs.General.YearPeriod.Commands;
using Application.DTOs.Prohibition.Ban.Queries;
using Application.DTOs.Prohibition.ProhibitionOperation.Queries;
using Application.DTOs.Treasury.BankSafe.Commands;
using Application.DTOs.Treasury.BankSafe.Queries;
using Application.DTOs.Treasury.Pos.Commands;
using Application.DTOs.Treasury.Pos.Queries;
using Application.DTOs.Treasury.PosBalance.Commands;
using Application.DTOs.Treasury.PosBalance.Queries;
using Application.DTOs.Treasury.PosTransaction.Queries;
using Application.DTOs.Treasury.PosType.Queries;
using Application.Queries.WorkFlow;
using Domain.Treasury.PosBalanceReosurces;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Shared.Common.Application.Responses;
using Shared.Kernel.Domain.Responses;
using System;
using UI.Web.Core;
using UI.Web.Core.Attribute;
using UI.Web.Core.Enum;
using UI.Web.Filters;

namespace UI.Web.Areas.Treasury.Controllers
{
    /// <summary>
    /// The Area attribute places these routes under the Treasury area, so URLs and view lookup
    /// include that area segment.
    /// </summary>
    [Area("Treasury")]
    public class TreasuryController : BaseController
    {
        #region Pos
        /// <summary>
        /// Only the two page actions carry the Access attribute naming a feature and subsystem; the
        /// JSON actions in this class declare none.
        /// </summary>
        [HttpGet]
        [Access(Feature = EFeature.Pos, SubSystem = ESubSystem.Treasury)]
        public ActionResult POSList()
        {
            return View();
        }


        /// <summary>
        /// Takes no input; the query asks for all POS types.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> GetAllPosTypes()
        {
            var query = new GetAllPosTypeQuery();
            var response = await base.Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }



        /// <summary>
        /// For example, if CreatePosCommand returns a response with IsSuccess false, the client
        /// gets JsonError carrying only Message and Status, and any other response content is
        /// dropped. A successful response goes through ApplicationResult.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> CreatePos([FromBody] PosDto request)
        {
            var command = new CreatePosCommand(request);
            var response = await base.Dispatcher.SendAsync(command);

            if (!response.IsSuccess)
                return base.JsonError(new { Message = response.Message, Status = response.Status });

            return base.ApplicationResult(response);
        }

        /// <summary>
        /// This follows the same flow as CreatePos. The early return must stay before
        /// ApplicationResult so that failures take the JsonError shape.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UpdatePos([FromBody] PosDto request)
        {
            var command = new UpdatePosCommand(request);
            var response = await base.Dispatcher.SendAsync(command);

            if (!response.IsSuccess)
                return base.JsonError(new { Message = response.Message, Status = response.Status });

            return base.ApplicationResult(response);
        }

        /// <summary>
        /// There is no IsSuccess branch here, so failures go through ApplicationResult just like
        /// successes.
        /// </summary>
        [HttpDelete]
        public async Task<ActionResult> DeletePos(int id)
        {
            var command = new DeletePosCommand(id);
            var response = await base.Dispatcher.SendAsync(command);
            return base.ApplicationResult(response);
        }

        [HttpGet]
        public async Task<ActionResult> PosByKey(int id)
        {
            var query = new PosByKeyQuery(id);
            var response = await base.Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }

        /// <summary>
        /// FromQuery binds the paging fields of ListItemPageRequest from the query string, since
        /// this is a GET.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> GetAllPos([FromQuery] ListItemPageRequest request)
        {
            var query = new GetAllPosQuery(request);
            var response = await Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }
        #endregion

        #region Pos Balance
        [HttpGet]
        [Access(Feature = EFeature.PosBalance, SubSystem = ESubSystem.Treasury)]
        public ActionResult POSBalanceList()
        {
            return View();
        }

        /// <summary>
        /// Mirrors CreatePos: failures leave early through JsonError with Message and Status.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> CreatePosBalance([FromBody] PosBalanceDto request)
        {
            var command = new CreatePosBalanceCommand(request);
            var response = await base.Dispatcher.SendAsync(command);

            if (!response.IsSuccess)
                return base.JsonError(new { Message = response.Message, Status = response.Status });

            return base.ApplicationResult(response);
        }

        /// <summary>
        /// Mirrors UpdatePos, including the failure branch.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UpdatePosBalance([FromBody] PosBalanceDto request)
        {
            var command = new UpdatePosBalanceCommand(request);
            var response = await base.Dispatcher.SendAsync(command);

            if (!response.IsSuccess)
                return base.JsonError(new { Message = response.Message, Status = response.Status });

            return base.ApplicationResult(response);
        }

        [HttpDelete]
        public async Task<ActionResult> DeletePosBalance(int id)
        {
            var command = new DeletePosBalanceCommand(id);
            var response = await base.Dispatcher.SendAsync(command);
            return base.ApplicationResult(response);
        }

        [HttpGet]
        public async Task<ActionResult> PosBalanceByKey(int id)
        {
            var query = new PosBalanceByKeyQuery(id);
            var response = await base.Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }

        /// <summary>
        /// Uses its own PosBalanceListPageRequest rather than ListItemPageRequest, still bound from
        /// the query string.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> GetAllPosBalance([FromQuery] PosBalanceListPageRequest request)
        {
            var query = new GetAllPosBalanceQuery(request);
            var response = await Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }

        /// <summary>
        /// Takes no input and returns whatever the summary query produces.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> GetPosBalanceTotalSummary()
        {
            var query = new GetPosBalanceTotalSummaryQuery();
            var response = await Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }


        /// <summary>
        /// The resource parameter has no binding-source attribute, so default model binding fills
        /// it, which for a GET means from route values or the query string.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> GetNumberOfUsedFromPosBalanceResource(PosBalanceResources resource)
        {
            var query = new GetNumberOfUsedFromPosBalanceResourceQuery(resource);
            var response = await Dispatcher.SendAsync(query);
            return base.ApplicationResult(response);
        }
        #endregion
    }
}
