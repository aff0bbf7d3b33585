/*
 * Accepts a price list update as a JSON body, sends it through MediatR and returns the handler's
 * reply in an OK result; the primary constructor forwards every injected service to SaleApi.
 */
using Mapster;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;

namespace RENNOTIA.Valtelix.UI.Services.v2.Sale;

[Tags("Sale/PriceList")]
public class PriceList(
    IMediator mediator,
    AutoMapper.IMapper mapper,
    ITokenHelper tokenHelper,
    ITranslate translate,
    IHttpContextAccessor httpContextAccessor,
    IWebHostEnvironment webHostEnvironment)
    : SaleApi(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
{
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<bool>>> Update(
        [FromBody] UpdatePriceListCommand model)
    {
        // The command reaches its handler unchanged, and the reply is sent with status 200
        // whatever it holds, so callers read the outcome from the body.
        var response = await _mediator.Send(model);
        return Ok(response);
    }
}
