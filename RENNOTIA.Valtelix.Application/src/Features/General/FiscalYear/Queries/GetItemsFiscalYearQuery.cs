/*
 * Serves combo-box items for fiscal years. The query inherits its fields from
 * PagingComboItemParamDto, and the handler passes Search, SelectedCode and Sort to the
 * repository's GetItemsAsync, returning that result set as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;

public sealed class GetItemsFiscalYearQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<FiscalYearItemDto>>>
{
}

internal sealed class GetItemsFiscalYearQueryHandler : IRequestHandler<GetItemsFiscalYearQuery, BaseCommandResponse<ResultSet<FiscalYearItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetItemsFiscalYearQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<FiscalYearItemDto>>> Handle(GetItemsFiscalYearQuery request, CancellationToken cancellationToken)
    {
        // Sort is forwarded here, unlike the currency type items call, and all three values go
        // through without checks.
        var list = await _unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.GetItemsAsync(request.Search, request.SelectedCode, request.Sort);
        
        return new BaseCommandResponse<ResultSet<FiscalYearItemDto>>
        {
            Data = list
        };
    }
}
