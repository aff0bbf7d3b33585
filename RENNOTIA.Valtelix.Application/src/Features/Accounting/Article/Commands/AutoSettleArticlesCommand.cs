/*
 * Settles open debit articles against open credit articles automatically. The handler loads
 * unsettled debits and credits for the same account codes, date range and amount through two
 * mediator queries. It then walks each debit and applies whichever matching modes the request
 * enables: equal remaining amount, shared tracking code or shared tracking date. Every match goes
 * through SettleAsync, which records settlements in the document repository and lowers the
 * in-memory remainders, so a mode run later for the same debit sees what earlier modes consumed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;

public class AutoSettleArticlesCommand : IRequest<BaseCommandResponse<bool>>
{
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public decimal? Amount { get; set; }
    /// <summary>
    /// The three flags are independent; with none set, the handler still loads both lists, settles
    /// nothing and reports success.
    /// </summary>
    public bool IsSettleByAmount { get; set; }
    public bool IsSettleByTrackingCode { get; set; }
    public bool IsSettleByTrackingDate { get; set; }
}

internal sealed class AutoSettleArticlesCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate) : IRequestHandler<AutoSettleArticlesCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(AutoSettleArticlesCommand request,
        CancellationToken cancellationToken)
    {
        // Both queries share every filter except the article type, so debits and credits come from
        // the same accounts and period.
        var debitResult = await _mediator.Send(new GetArticlesBySettlementStateQuery()
        {
            ArticleType = DebitCreditType.Debit,
            SubsidiaryAccountCode = request.SubsidiaryAccountCode,
            DetailAccountCode = request.DetailAccountCode,
            CostCenterAccountCode = request.CostCenterAccountCode,
            ProjectAccountCode = request.ProjectAccountCode,
            Amount = request.Amount,
            IsSettled = false,
            FromDateLocal = request.FromDateLocal,
            ToDateLocal = request.ToDateLocal,
            PageNo = 0
        });

        var debitArticles = debitResult.Data.Result;

        var creditResult = await _mediator.Send(new GetArticlesBySettlementStateQuery()
        {
            ArticleType = DebitCreditType.Credit,
            SubsidiaryAccountCode = request.SubsidiaryAccountCode,
            DetailAccountCode = request.DetailAccountCode,
            CostCenterAccountCode = request.CostCenterAccountCode,
            ProjectAccountCode = request.ProjectAccountCode,
            Amount = request.Amount,
            IsSettled = false,
            FromDateLocal = request.FromDateLocal,
            ToDateLocal = request.ToDateLocal,
            PageNo = 0
        });

        var creditArticles = creditResult.Data.Result;

        // For each debit the modes run in a fixed order: amount, then tracking code, then tracking
        // date. A debit already brought to zero by an earlier mode settles nothing further.
        foreach (var item in debitArticles)
        {
            if (request.IsSettleByAmount)
            {
                // Compares the credit's remaining amount with the debit line's remaining amount, and
                // settles only the first credit that matches.
                var foundArticle = creditArticles.FirstOrDefault(x => x.RemainedAmount == item.RemainedAmount);

                if (foundArticle is not null)
                    await SettleAsync([foundArticle], item);
            }

            if (request.IsSettleByTrackingCode)
            {
                // The filter is deferred: Any() evaluates it, and SettleAsync evaluates it again
                // when it enumerates. The RemainedAmount > 0 test applies to the debit, not the
                // credit; credits at zero are skipped inside SettleAsync.
                var articles = creditArticles
                    .Where(x => x.TrackingCode.IsNotEmpty() &&
                                x.TrackingCode == item.TrackingCode &&
                                item.RemainedAmount > 0);

                if (articles.Any())
                    await SettleAsync(articles, item);
            }

            if (request.IsSettleByTrackingDate)
            {
                var articles = creditArticles
                    .Where(x => x.TrackingDate.IsNotEmpty() &&
                                x.TrackingDate == item.TrackingDate &&
                                item.RemainedAmount > 0);

                if (articles.Any())
                    await SettleAsync(articles, item);
            }
        }

        // Data is true whenever the loop finishes, whether or not anything was settled.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("تسویه آرتیکل ها انجام شد") };
    }

    /// <summary>
    /// Greedy pairing of one debit with candidate credits in enumeration order. Example: a debit of
    /// 100 with credits of 60 and 70 settles 60, then 40, leaving the debit at 0 and the second
    /// credit at 30.
    /// </summary>
    private async Task SettleAsync(IEnumerable<ArticleDto> articles, ArticleDto debitItem)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        foreach (var creditItem in articles)
        {
            if (debitItem.RemainedAmount == 0)
                break;

            if (creditItem.RemainedAmount == 0)
                continue;

            var settlementAmount = Math.Min(creditItem.RemainedAmount, debitItem.RemainedAmount);

            await unitOfWork.DocumentRepository.SettleArticleAsync(debitItem.Code,
                                                                   creditItem.Code,
                                                                   settlementAmount);

            // Lowering both remainders keeps the zero checks above accurate for the next credit
            // and for the later modes.
            creditItem.RemainedAmount -= settlementAmount;
            debitItem.RemainedAmount -= settlementAmount;
        }
    }
}
