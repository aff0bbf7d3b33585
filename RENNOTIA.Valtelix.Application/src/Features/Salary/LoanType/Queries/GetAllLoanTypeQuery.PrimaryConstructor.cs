/*
 * Lists loan types page by page. The query inherits filter, sort and page number from FilterModel,
 * and the handler forwards them to the loan type repository, returning code-and-name pairs.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries;

public class GetAllLoanTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>;

internal sealed class GetAllLoanTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllLoanTypeQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetAllLoanTypeQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        // Only Data is set; list reads carry no message.
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = result
        };
    }
}
