/*
 * Lists insurance jobs for a combo by passing the request's Search value and SelectedCode to
 * InsuranceJobRepository.GetItemsAsync and returning the resulting ResultSet of CodeNameModel
 * unchanged as Data.
 */
using MediatR;
#nullable disable
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;

internal sealed class GetItemsInsuranceJobQueryHandler : IRequestHandler<GetItemsInsuranceJobQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetItemsInsuranceJobQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetItemsInsuranceJobQuery request, CancellationToken cancellationToken)
    {
        // All use of Search and SelectedCode happens inside GetItemsAsync; the handler adds
        // nothing to its result.
        var data = await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.GetItemsAsync(request.Search, request.SelectedCode);


        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = data
        };
    }
}
