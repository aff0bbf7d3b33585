/*
 * Serves create, update, delete, single fetch, grid listing and dropdown lookup for settlement
 * types, all as POST actions that read a JSON body. Each action sends one MediatR request and
 * returns the handler's reply in a 200 result, so any failure travels inside the
 * BaseCommandResponse body. Only the list and dropdown actions reshape their input first; the
 * others forward the bound command or query as it arrived.
 */
using Mapster;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Models.v2;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.Sale;

[Tags("Sale/SettlementType")]
public sealed class SettlementType : SaleApi
{
    public SettlementType(IMediator mediator, AutoMapper.IMapper mapper, ITokenHelper tokenHelper,
        ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment)
        : base(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
    {
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<long>>> Create(
        [FromBody] CreateSettlementTypeCommand model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<bool>>> Update(
        [FromBody] UpdateSettlementTypeCommand model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<bool>>> Delete(
        [FromBody] DeleteSettlementTypeCommand model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }


    /// <summary>
    /// Fetching a single record also uses POST, so the query's fields are bound from the body
    /// rather than from the URL.
    /// </summary>
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<SettlementTypeDto>>> Get(
        [FromBody] GetSettlementTypeQuery model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<ResultSet<SettlementTypeDto>>>>
        GetList([FromBody] GetAllSettlementTypeQuery model)
    {
        // Filter is replaced by whatever AppTools.GetCriteriaFromGrid builds from it, called with
        // three nulls and "Code" as the last argument; the ! only silences the null warning and
        // does not stop a null Filter from being passed in.
        model.Filter = AppTools.GetCriteriaFromGrid(model.Filter!, null, null, null, "Code");

        var response = await _mediator.Send(model);
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<ResultSet<CodeNameModel>?>>> GetItems(
        [FromBody] ComboItemVm model)
    {
        // Only Search and SelectedCode are copied from the dropdown view model into the query, so
        // the handler sees nothing else from the request; the declared result may be null.
        var query = new GetSettlementTypeItemsQuery
        {
            Search = model.Search,
            SelectedCode = model.SelectedCode
        };
        var response = await _mediator.Send(query);
        return Ok(response);
    }
}
