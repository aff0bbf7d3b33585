using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

internal sealed class GetAllTreatyRowQueryHandler : IRequestHandler<GetAllTreatyRowQuery, BaseCommandResponse<ResultSet<TreatyRowDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetAllTreatyRowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<TreatyRowDto>>> Handle(GetAllTreatyRowQuery request, CancellationToken cancellationToken)
    {
        // Filter, sort and page number pass through unchanged, so paging rules live in the
        // repository.
        var items = await _unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new()
        {
            Data = items
        };
    }
}
