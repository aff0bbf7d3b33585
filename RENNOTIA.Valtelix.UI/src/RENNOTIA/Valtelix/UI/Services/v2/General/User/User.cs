/*
 * Exposes a single POST endpoint that returns users as code/name items for a paged combo box. It
 * copies the search text, selected code and page number from PagingComboItemVm into a
 * GetUserItemsQuery, sends it through the mediator from GeneralApi, and returns the result inside
 * Ok.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Models.v2;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.General.User
{
    [Tags("General/User")]
    public sealed class User : GeneralApi
    {
        public User(IMediator mediator, IMapper mapper, ITokenHelper tokenHelper, ITranslate translate,
            IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment) :
            base(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
        {
        }

        [HttpPost]
        public async Task<ActionResult<BaseCommandResponse<ResultSet<CodeNameModel>>>> GetItems(
            [FromBody] PagingComboItemVm model)
        {
            // Only these three fields are forwarded; unlike the fiscal-year list, no filter or
            // sort normalization happens before the query is sent.
            var query = new GetUserItemsQuery { Search = model.Search, SelectedCode = model.SelectedCode, PageNo = model.PageNo };
            var response = await _mediator.Send(query);
            return Ok(response);
        }
    }
}
