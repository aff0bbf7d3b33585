/*
 * Supplies loan types for a selection list. The search text and selected code from
 * ComboItemParamDto go to the repository's GetItemsAsync, and its code-and-name result set is
 * returned as Data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries;

public class GetLoanTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>;

internal sealed class GetLoanTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLoanTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetLoanTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // SelectedCode travels alongside Search, so the repository receives both the text to match
        // and the code already chosen.
        var result = await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = result
        };
    }
}
