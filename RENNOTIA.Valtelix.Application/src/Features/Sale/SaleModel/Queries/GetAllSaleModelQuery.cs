/*
 * Declares a MediatR query for sale model headers that takes its Filter, Sort and PageNo inputs
 * from FilterModel and expects a ResultSet of headers wrapped in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.SaleModel;
    using Models;
    using Responses;
    using MediatR;

    /// <summary>
    /// Adds no members, so the whole request body is the inherited FilterModel fields.
    /// </summary>
    public class GetAllSaleModelQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SaleModelHeaderDto>>>
    {
    }

    internal sealed partial class GetAllSaleModelQueryHandler : IRequestHandler<GetAllSaleModelQuery, BaseCommandResponse<ResultSet<SaleModelHeaderDto>>>
    {
    }
}
