/*
 * Handles the all-settlement-types query. It passes the filter, sort and page number to the
 * settlement type repository and returns the ResultSet as Data, without a message.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;
internal sealed class GetAllSettlementTypeQueryHandler : IRequestHandler<GetAllSettlementTypeQuery, BaseCommandResponse<ResultSet<SettlementTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllSettlementTypeQueryHandler( IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext= unitOfWorkContext;

    }
    public async Task<BaseCommandResponse<ResultSet<SettlementTypeDto>>> Handle(GetAllSettlementTypeQuery request, CancellationToken cancellationToken)
    {
        // Parameters are forwarded unchanged; the repository does the filtering, sorting and
        // paging.
        var data = await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<SettlementTypeDto>> { Data = data };
    }
}
