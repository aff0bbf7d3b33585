using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed partial class GetOrderingInvoiceByDatabaseQueryHandler : IRequestHandler<GetOrderingInvoiceByDatabaseQuery, BaseCommandResponse<OrderingInvoiceDto>>
{
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
}
