using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Works like GetOrderingInvoiceByDatabaseQuery but always uses the current database, and its items
/// also carry HasAutoOpenModifier and Units.
/// </summary>
internal sealed partial class GetOrderingInvoiceQueryHandler : IRequestHandler<GetOrderingInvoiceQuery, BaseCommandResponse<OrderingInvoiceDto>>
{
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
}
