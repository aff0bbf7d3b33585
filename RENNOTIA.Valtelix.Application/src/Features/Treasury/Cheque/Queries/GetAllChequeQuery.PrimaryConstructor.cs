/*
 * Lists cheques for the logged-in user's fiscal year, either incoming or outgoing. On top of the
 * shared filter model, the query adds a direction flag, operation types, a guarantee flag and a
 * selection string. The handler joins these with the current year and the EndSalMali value from
 * the login token. It then calls the repository with the filter, sort and page number, and fills
 * local forms of each row's cheque and document dates.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetAllChequeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeDto>>>
{
    public bool IsChequeIn { get; set; }
    public IEnumerable<TrsOperationType>? TrsOperationTypes { get; set; }
    public bool? IsGaurantee { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllChequeDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<GetAllChequeQuery, BaseCommandResponse<ResultSet<ChequeDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ChequeDto>>> Handle(GetAllChequeQuery request,
        CancellationToken cancellationToken)
    {
        // CurrentYear is narrowed with ToShort and EndSalMali is passed as is. Both come from the
        // token helper, so the request itself cannot choose the year.
        var result = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllChequeAsync(
            request.IsChequeIn, request.TrsOperationTypes, request.IsGaurantee,
            tokenHelper.LoginInfo.CurrentYear.ToShort(), tokenHelper.LoginInfo.EndSalMali, request.SelectionCriteria,
            request.Filter,
            request.Sort, request.PageNo
        );

        foreach (var item in result.Result)
        {
            // ChequeDate can be null, and the null-conditional then leaves ChequeDateLocal null.
            // DocumentDate is converted on every row.
            item.ChequeDateLocal = item.ChequeDate?.GetSystemDate();
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ChequeDto>>
        {
            Data = result
        };
    }
}
