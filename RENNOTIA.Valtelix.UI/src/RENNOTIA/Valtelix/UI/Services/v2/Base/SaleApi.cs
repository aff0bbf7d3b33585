using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.UI.Services.v2.Base;

/// <summary>
/// Base of the Sale module's v2 API controllers: Api/v2/Sale/<controller>/<action>.
/// </summary>
[Route("Api/v2/Sale/[controller]/[action]")]
public abstract class SaleApi(
    IMediator mediator,
    IMapper mapper,
    ITokenHelper tokenHelper,
    ITranslate translate,
    IHttpContextAccessor httpContextAccessor,
    IWebHostEnvironment webHostEnvironment)
    : BaseApi(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment);
