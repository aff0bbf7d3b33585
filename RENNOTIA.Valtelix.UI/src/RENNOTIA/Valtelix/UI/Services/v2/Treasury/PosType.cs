/*
 * Exposes a POST endpoint that lists point-of-sale types for a combo box. The request's search
 * text and selected code become a query, MediatR sends it to its handler, and the handler's
 * response goes back unchanged; `_mediator` comes from the `TreasuryApi` base.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.PosType.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Models.v2;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace RENNOTIA.Valtelix.UI.Services.v2.Treasury;

[Tags("Treasury/PosType")]
public sealed class PosType(
    IMediator mediator,
    IMapper mapper,
    ITokenHelper tokenHelper,
    ITranslate translate,
    IHttpContextAccessor httpContextAccessor,
    IWebHostEnvironment webHostEnvironment)
    : TreasuryApi(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
{
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<ResultSet<CodeNameModel>>>> GetItems([FromBody] ComboItemVm model)
    {
        // Only `Search` and `SelectedCode` are copied into the query.
        var query = new GetPosTypeItemsQuery { Search = model.Search, SelectedCode = model.SelectedCode };
        var response = await _mediator.Send(query);
        // `Ok` returns HTTP 200 even when the wrapped response reports failure.
        return Ok(response);
    }
}
