using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    /// <summary>
    /// Inherits Filter, Sort and PageNo from FilterModel and passes them straight to the repository
    /// for paging.
    /// </summary>
    public class GetAllDefaultSummaryQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
    { }


}
