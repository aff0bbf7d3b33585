/*
 * Handles GetSettlementTypeItemsQuery by passing the search text and selected code to the
 * repository's GetItemsAsync and returning the code-name ResultSet as Data.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;
internal sealed class GetSettlementTypeItemsQueryHandler : IRequestHandler<GetSettlementTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSettlementTypeItemsQueryHandler( IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetSettlementTypeItemsQuery request, CancellationToken cancellationToken)
    {
      // Both values are forwarded unchanged; the repository decides how the selected code shapes
      // the result.
      ResultSet<CodeNameModel> data= await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data=data};
    }
}
