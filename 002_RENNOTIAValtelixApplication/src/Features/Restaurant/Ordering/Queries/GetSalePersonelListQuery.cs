namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed partial class GetSalePersonelListQueryHandler : IRequestHandler<GetSalePersonelLitQuery, BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
