using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed partial class GetPendingOrderForDeliveryQueryHandler : IRequestHandler<GetPendingOrderForDeliveryQuery, BaseCommandResponse<IEnumerable<long>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
