/*
 * Exposes phone book create, update, delete, single-get and list operations as HTTP POST actions.
 * Each action takes its command or query from the JSON body, sends it through MediatR and returns
 * the handler's response inside a 200 OK. Only GetList changes its input first, rewriting the
 * filter with AppTools before dispatch.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;
using RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.WareHouse.PhoneBook;

/// <summary>
/// Groups these endpoints under this tag in the generated API description.
/// </summary>
[Tags("WareHouse/PhoneBook")]
public sealed class PhoneBook : StoreApi
{
    /// <summary>
    /// Every service is passed straight to StoreApi; the _mediator field the actions use is set
    /// there.
    /// </summary>
    public PhoneBook(IMediator mediator ,
        IMapper mapper ,
        ITokenHelper tokenHelper ,
        ITranslate translate ,
        IHttpContextAccessor httpContextAccessor ,
        IWebHostEnvironment webHostEnvironment)
        : base(mediator , mapper , tokenHelper , translate , httpContextAccessor , webHostEnvironment)
    {
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<long>>> Create([FromBody] CreatePhoneBookCommand model)
    {
        var response = await _mediator.Send(model);
        // Ok always yields status 200, so any outcome the handler reports travels inside
        // BaseCommandResponse rather than as an HTTP status.
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<bool>>> Update([FromBody] UpdatePhoneBookCommand model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<bool>>> Delete([FromBody] DeletePhoneBookCommand model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }

    /// <summary>
    /// Reads also use POST, so the query arrives as a body instead of a query string.
    /// </summary>
    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<PhoneBookDto>>> Get([FromBody] GetPhoneBookQuery model)
    {
        var response = await _mediator.Send(model);
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<BaseCommandResponse<ResultSet<PhoneBookDto>>>> GetList([FromBody] GetAllPhoneBookQuery model)
    {
        // The grid filter is replaced before the query is sent, with "Code" and three nulls as the
        // remaining arguments.
        model.Filter = AppTools.GetCriteriaFromGrid(model.Filter , null , null , null , "Code");
        var response = await _mediator.Send(model);
        return Ok(response);
    }
}
