using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;

/// <summary>
/// Lists the matching articles in date order with the running balance after each line. With a
/// FromDate, the first row carries the balance brought forward from before that date.
/// </summary>
internal sealed class GetArticleTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<GetArticleTurnoverQuery, BaseCommandResponse<ResultSet<ArticleTurnoverDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<ResultSet<ArticleTurnoverDto>>> Handle(GetArticleTurnoverQuery request, CancellationToken cancellationToken)
    {
        // The brought-forward row has no date, so it sorts ahead of every line.
        var articles = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticlesAsync(
            request.FromFiscalYear, request.ToFiscalYear,
            types: request.Types,
            subsidiaryAccountCodes: request.SubsidiaryAccountCodes,
            fromNumber: request.FromNumber, toNumber: request.ToNumber,
            fromDate: request.FromDate, toDate: request.ToDate,
            groupAccountCode: request.GroupAccountCode, ledgerAccountCode: request.LedgerAccountCode,
            detailAccountCode: request.DetailAccountCode, costCenterAccountCode: request.CostCenterAccountCode,
            projectAccountCode: request.ProjectAccountCode,
            currencyTypeCode: request.CurrencyTypeCode,
            isFinalized: request.IsFinalized,
            loadPreviousBalance: request.FromDate.HasValue,
            isSettled: request.IsSettled,
            sort: "DocumentDate,DocumentNumber,[Index]");

        // Balance is debit minus credit summed up to and including each row; it is shown as an
        // amount, with BalanceState naming its side (debtor or creditor, empty when settled).
        decimal balance = 0, currencyBalance = 0;
        var result = new List<ArticleTurnoverDto>();
        foreach (var article in articles.Result)
        {
            var item = article.Adapt<ArticleTurnoverDto>();
            balance += item.Debit - item.Credit;
            currencyBalance += item.CurrencyDebit - item.CurrencyCredit;

            item.Balance = Math.Abs(balance);
            item.CurrencyBalance = Math.Abs(currencyBalance);
            item.BalanceState = balance > 0 ? _translate.Debtor : balance < 0 ? _translate.Creditor : "";
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
            result.Add(item);
        }

        return new BaseCommandResponse<ResultSet<ArticleTurnoverDto>>
        {
            Data = new ResultSet<ArticleTurnoverDto>
            {
                RecordCount = articles.RecordCount,
                Result = result
            }
        };
    }
}
