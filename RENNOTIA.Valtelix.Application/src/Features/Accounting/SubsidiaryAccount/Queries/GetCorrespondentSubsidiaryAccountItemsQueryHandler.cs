/*
 * Serves a paged lookup of correspondent subsidiary account items. The handler gets the unit of
 * work from the context and passes four things to the subsidiary account repository: both optional
 * codes, the Search and SelectedCode inherited from PagingComboItemParamDto, and a page number. It
 * returns the repository's result set unchanged as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

/// <summary>
/// Paged lookup of correspondent subsidiary accounts for a given subsidiary and detail account.
/// Both codes are optional.
/// </summary>
public class GetCorrespondentSubsidiaryAccountItemsQuery : PagingComboItemParamDto,
    IRequest<BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
{
    /// <summary>
    /// A null code is forwarded as null, and the repository decides what that selects.
    /// </summary>
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
}

internal sealed class GetCorrespondentSubsidiaryAccountItemsQueryHandler : IRequestHandler<
    GetCorrespondentSubsidiaryAccountItemsQuery, BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
{
    /// <summary>
    /// Used only to fetch the unit of work on each request; the handler keeps no other state.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCorrespondentSubsidiaryAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>> Handle(
        GetCorrespondentSubsidiaryAccountItemsQuery request, CancellationToken cancellationToken)
    {
        // PageNo is converted with ToInt(1), so a missing or unconvertible page number falls back
        // to page 1.
        var itemsResultSet = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
            .GetCorrespondentItemsAsync(request.SubsidiaryAccountCode, request.DetailAccountCode, request.Search,
                request.SelectedCode, request.PageNo.ToInt(1));

        // Unlike the cash items lookup, rows are not de-duplicated by code here, so any repeated
        // codes from the repository reach the caller.
        return new BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>()
        {
            Data = itemsResultSet
        };
    }
}
