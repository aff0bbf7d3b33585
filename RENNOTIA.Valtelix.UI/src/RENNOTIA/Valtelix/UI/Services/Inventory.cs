/*
 * Exposes two warehouse inventory read operations as HTTP POST actions, each reading a query
 * object from the JSON body, sending it through MediatR to the handler registered for that query
 * type, and returning the handler's response inside a 200 OK. The constructor only passes
 * dependencies to the base class, which supplies the _mediator field that both actions use.
 */
using MediatR;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;

using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

using RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;

namespace RENNOTIA.Valtelix.UI.Services
    .v2
    .WareHouse
    .Inventory
{
    /// <summary>
    /// Groups both actions under one tag in the generated API description.
    /// </summary>
    [Tags
        ("WareHouse/Inventory")]

    public class Inventory : Base.StoreApi
    {
        public Inventory(IMediator mediator
            , IMapper mapper
            , ITokenHelper tokenHelper
            , ITranslate translate
            , IHttpContextAccessor httpContextAccessor
            , Microsoft.AspNetCore.Hosting.IWebHostEnvironment webHostEnvironment)
        : base(mediator
            , mapper
            , tokenHelper
            , translate
            , httpContextAccessor
            , webHostEnvironment)
        { }



        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>> GetGroupedbyTracking([FromBody] GetInventoryGroupedbyTrackingQuery model)
        {
            // Whatever the handler returns, including a failure carried inside the response
            // object, goes back with status 200.
            var response = await _mediator.Send(model);
            return Ok(response);
        }



        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<IEnumerable<string>>>> GetControlErrors([FromBody] GetInventoryControlErrorsQuery model)
        {
            // Same pass-through as above: the response carries a list of strings and is returned
            // unchanged.
            var response = await _mediator.Send(model);
            return Ok(response);
        }
    }
}
