/*
 * Exposes a point-of-sale API group with no actions of its own; it only hands its six injected
 * services to SaleApi under the Sale/PointOfSale tag.
 */
using Mapster;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.Sale;

[Tags("Sale/PointOfSale")]
public sealed class PointOfSale : SaleApi
{
    /// <summary>
    /// Passes each dependency on unchanged, in the order the base constructor takes them.
    /// </summary>
    public PointOfSale(IMediator mediator, AutoMapper.IMapper mapper, ITokenHelper tokenHelper, ITranslate translate,
        IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment)
        : base(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
    {
    }
}
