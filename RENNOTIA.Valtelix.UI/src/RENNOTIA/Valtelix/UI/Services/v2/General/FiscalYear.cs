/*
 * Exposes fiscal-year create, update, delete, lookup, listing and Excel-export actions as POST
 * endpoints. Each action hands its request object to the mediator and returns the handler's
 * response inside Ok, so any success or failure details travel inside the response body. GetList
 * and ExportExcelList first normalize the grid filter and sort through AppTools with "Code" as the
 * key column, then build the same GetAllFiscalYearQuery. The export then passes the query's rows
 * to ExportExcel and wraps the returned string.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Models.v2;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.General
{
    [Tags("General/Bulletin")]
    public sealed class FiscalYear : GeneralApi
    {
        /// <summary>
        /// Passes all injected services to GeneralApi, which supplies the _mediator used by every
        /// action.
        /// </summary>
        public FiscalYear(IMediator mediator, IMapper mapper, ITokenHelper tokenHelper, ITranslate translate,
            IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment) :
            base(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
        {
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<long>>> Create([FromBody] CreateFiscalYearCommand model)
        {
            var response = await _mediator.Send(model);
            // Ok is returned whatever the handler reports, so callers must check the response
            // contents rather than the HTTP status.
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<bool>>> Update([FromBody] UpdateFiscalYearCommand model)
        {
            var response = await _mediator.Send(model);
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<bool>>> Delete([FromBody] DeleteFiscalYearCommand model)
        {
            var response = await _mediator.Send(model);
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<FiscalYearDto>>> Get([FromBody] GetFiscalYearQuery model)
        {
            var response = await _mediator.Send(model);
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<ResultSet<FiscalYearDto>>>> GetList([FromBody] FilterVm model)
        {
            // Rewrites the client grid filter in place, with "Code" as the only column name given
            // to GetCriteriaFromGrid.
            model.Filter = AppTools.GetCriteriaFromGrid(model.Filter, null, null, null, "Code");
            // Sort is normalized with "Code" passed in the same way, and must be set before the
            // query below copies it.
            model.Sort = AppTools.GetGridSort(model.Sort, "Code");
            // Only Filter, Sort and PageNo are carried from the view model into the query.
            var query = new GetAllFiscalYearQuery { Filter = model.Filter, Sort = model.Sort, PageNo = model.PageNo };
            var response = await _mediator.Send(query);
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<ResultSet<FiscalYearItemDto>>>> GetItems(
            [FromBody] GetFiscalYearItemsQuery model)
        {
            var response = await _mediator.Send(model);
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<string>>> ExportExcelList(
            [FromBody] ExportExcelVm model)
        {
            model.Filter = AppTools.GetCriteriaFromGrid(model.Filter, null, null, null, "Code");
            model.Sort = AppTools.GetGridSort(model.Sort, "Code");
            // Same filter and sort handling as GetList, but PageNo is fixed at -1 instead of taken
            // from the client.
            var query = new GetAllFiscalYearQuery { Filter = model.Filter, Sort = model.Sort, PageNo = -1 };
            var queryResult = await _mediator.Send(query);
            // Only the Result rows of the query's Data are exported, in the layout of the
            // client-chosen Columns, with false as the third argument.
            var path = ExportExcel(queryResult.Data.Result, model.Columns,
                false);
            // The string from ExportExcel is returned as Data, with no other response fields set
            // here.
            var response = new BaseCommandResponse<string>
            {
                Data = path
            };

            return Ok(response);
        }
    }
}
