/*
 * Answers the correspondent subsidiary-account item lookup with one repository call, forwarding
 * the two account codes, search text, selected code and page number, and wraps the returned
 * ResultSet in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

internal sealed class GetCorrespondentSubsidiaryAccountItemQueryHandler
    : IRequestHandler<GetCorrespondentSubsidiaryAccountItemQuery, BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCorrespondentSubsidiaryAccountItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
        Handle(GetCorrespondentSubsidiaryAccountItemQuery request, CancellationToken cancellationToken)
    {
        // Only PageNo is converted, through ToInt(1); the codes, Search and SelectedCode go
        // through unchanged, and their positions must match GetCorrespondentItemsAsync's parameter
        // order.
        var entities = await _unitOfWorkContext.GetUnitOfWork()
            .SubsidiaryAccountRepository
            .GetCorrespondentItemsAsync(request.SubsidiaryAccountCode,request.DetailAccountCode,
                request.Search, request.SelectedCode,request.PageNo.ToInt(1));
        return new BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>> { Data = entities };
    }
}
