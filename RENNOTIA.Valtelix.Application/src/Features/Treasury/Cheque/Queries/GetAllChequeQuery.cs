/*
 * Answers a MediatR query for the cheque list, either incoming or outgoing, optionally narrowed by
 * operation types, a guarantee flag and a selection criteria string, with the paging and filtering
 * fields from FilterModel. The handler adds the logged-in user's current year and EndSalMali from
 * ITokenHelper, so the results depend on the caller's login. It passes everything to the treasury
 * document repository. Each returned row gets local forms of its cheque date and document date
 * before the set is wrapped in a BaseCommandResponse.
 */
using Mapster;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetAllChequeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeDto>>>
{
    public bool IsChequeIn { get; set; }
    /// <summary>
    /// Null TrsOperationTypes and IsGaurantee are forwarded unchanged, and the repository decides
    /// what a null means for the search.
    /// </summary>
    public IEnumerable<TrsOperationType>? TrsOperationTypes { get; set; }
    public bool? IsGaurantee { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllChequeDetailQueryHandler : IRequestHandler<GetAllChequeQuery, BaseCommandResponse<ResultSet<ChequeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllChequeDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                                          ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeDto>>> Handle(GetAllChequeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllChequeAsync(isChequeIn: request.IsChequeIn,
                                                                                            trsOperationTypes: request.TrsOperationTypes,
                                                                                            isGaurantee: request.IsGaurantee,
                                                                                            year: _tokenHelper.LoginInfo.CurrentYear.ToShort(),
                                                                                            endSalMali: _tokenHelper.LoginInfo.EndSalMali,
                                                                                            selectionCriteria: request.SelectionCriteria,
                                                                                            filter: request.Filter,
                                                                                            sort: request.Sort,
                                                                                            pageNo: request.PageNo);
        foreach (var cheque in result.Result)
        {
            // ChequeDate is nullable, so a cheque with no date keeps a null ChequeDateLocal.
            // DocumentDate is converted for every row.
            cheque.ChequeDateLocal = cheque.ChequeDate?.GetSystemDate();
            cheque.DocumentDateLocal = cheque.DocumentDate.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ChequeDto>>() { Data = result };
    }
}
