/*
 * Supplies code-and-name pairs of wage ruling types for a selection list. The query inherits
 * Search and SelectedCode from ComboParamModel and adds nothing, and the handler hands both to
 * GetWageRulingTypeAsync and wraps the result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class GetWageRulingTypeItemsQuery : ComboParamModel, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{


}


internal sealed class GetWageRulingTypeItemsQueryHandler : IRequestHandler<GetWageRulingTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetWageRulingTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetWageRulingTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // Search and SelectedCode are forwarded untouched; any matching, or keeping of the
        // selected item, is left to the repository.
        var data = await _unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetWageRulingTypeAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>()
        {
            Data = data
        };
    }
}
