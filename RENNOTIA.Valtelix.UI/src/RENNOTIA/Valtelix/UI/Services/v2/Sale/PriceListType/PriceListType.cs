/*
 * Serves price list type items over a v2 sale endpoint by sending a parameterless query through
 * the mediator inherited from BaseApi and returning its reply unchanged in a 200 result.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.Application.Features.Sale.PriceListType.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.UI.Services.v2.Sale.PriceListType;

/// <summary>
/// Api for price list type.
/// </summary>
[Produces("application/json")]
[ApiController]
[ApiExplorerSettings(GroupName = "v2")]
[Route("Api/v2/Sale/[controller]/[action]")]
[Tags("Production")]
public sealed class PriceListType : BaseApi
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public PriceListType(IMediator mediator, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment) : base(mediator, translate, httpContextAccessor, webHostEnvironment)
    {
    }

    /// <summary>
    /// Routed as POST Api/v2/Sale/PriceListType/GetItems and takes no request body.
    /// </summary>
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<ResultSet<PriceListTypeItemDto>>>> GetItems()
    {
        // The query carries no filters, so the handler alone decides which items come back.
        GetPriceListTypeItemsQuery query = new();
        var response = await _mediator.Send(query);
        // Status 200 is returned whatever the response holds, and exceptions thrown by Send are
        // not caught here.
        return Ok(response);
    }
}
