using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.UI.Services.v2.Base;

/// <summary>
/// Base of the WareHouse module's v2 API controllers: Api/v2/WareHouse/<controller>/<action>.
/// </summary>
[Route("Api/v2/WareHouse/[controller]/[action]")]
public abstract class StoreApi(
    IMediator mediator,
    IMapper mapper,
    ITokenHelper tokenHelper,
    ITranslate translate,
    IHttpContextAccessor httpContextAccessor,
    IWebHostEnvironment webHostEnvironment)
    : BaseApi(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment);
