/*
 * Returns wage factor items for a selection list. They are narrowed by optional flags and a factor
 * type, in addition to the search text and selected code inherited from ComboItemParamDto. The
 * handler forwards all five values to the repository's GetItemsAsync and wraps the result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetWageFactorItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<WageFactorItemDto>>>
{
    /// <summary>
    /// The handler passes this through unchanged, as it does IsAmount and Type, so what a null
    /// value means is decided by the repository.
    /// </summary>
    public bool? IsDec { get; set; }
    public bool? IsAmount { get; set; }
    public WageFactorType? Type { get; set; }
}

internal sealed class GetWageFactorItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetWageFactorItemsQuery, BaseCommandResponse<ResultSet<WageFactorItemDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<WageFactorItemDto>>> Handle(GetWageFactorItemsQuery request, CancellationToken cancellationToken)
    {
        var data = await unitOfWorkContext.GetUnitOfWork().WageFactorRepository.GetItemsAsync(request.IsDec,request.IsAmount,request.Type,
            request.Search, request.SelectedCode);
            

        return new BaseCommandResponse<ResultSet<WageFactorItemDto>> { Data = data };
    }
}
