using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed partial class GetSalePersonelListQueryHandler : IRequestHandler<GetSalePersonelLitQuery, BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
