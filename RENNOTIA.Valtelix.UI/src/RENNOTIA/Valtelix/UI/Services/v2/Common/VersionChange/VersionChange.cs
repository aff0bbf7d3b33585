/*
 * Exposes two POST endpoints that each build a MediatR query from the request body, send it
 * through the inherited mediator, and return the handler's response in a 200 result without
 * inspecting it.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Common.VersionChange.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.Common.VersionChange;

/// <summary>
/// Routes come from the class and method names, so GetList is reached at
/// Api/v2/Common/VersionChange/GetList.
/// </summary>
[Produces("application/json")]
[Route("Api/v2/Common/[controller]/[action]")]
[ApiController]
[ApiExplorerSettings(GroupName = "v2")]
[Tags("VersionChange")]
public class VersionChange : BaseApi
{
    public VersionChange(IMediator mediator, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment)
        : base(mediator, translate, httpContextAccessor, webHostEnvironment)
    {
    }

    /// <summary>
    /// Hidden from the generated API description, though still routable.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    [NoAuthorized]
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<ResultSet<VersionChangeDto>>>> GetList([FromBody] GetVersionChangeListVm model)
    {
        var query = new GetAllVersionChangeQuery()
        {
            SubSystem = Enum.Parse<ValtelixModule>(model.Name, true)
        };
        var response = await _mediator.Send(query);
        return Ok(response);
    }

    [ApiExplorerSettings(IgnoreApi = true)]
    [NoAuthorized]
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<string>>> GetLastName([FromBody] GetLastVersionNameVm model)
    {
        var query = new GetLastVersionNameQuery()
        {
            Module = model.Module
        };
        var response = await _mediator.Send(query);
        return Ok(response);
    }
}
