using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Returns the code of the user who entered the order. FiscalYear is passed on as given; unlike the
/// invoice queries, 0 is not replaced by the current year.
/// </summary>
internal sealed partial class GetOrderOwnerCodeQueryHandler : IRequestHandler<GetOrderOwnerCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
