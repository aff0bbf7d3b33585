using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Loads one order by invoice serial and fills in its display fields. When no order is found, Data
/// is null and no error is raised.
/// </summary>
internal sealed partial class GetOrderingByInvoiceSerialQueryHandler : IRequestHandler<GetOrderingByInvoiceSerialQuery, BaseCommandResponse<OrderingDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;
}
