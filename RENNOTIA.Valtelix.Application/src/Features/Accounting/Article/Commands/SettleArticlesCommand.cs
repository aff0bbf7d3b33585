/*
 * Settles a caller-chosen set of debit articles against a chosen set of credit articles. The
 * handler loads both sets from the document repository by joining the given codes into a
 * comma-separated selection string, optionally narrowed to a fiscal year. It then pairs each debit
 * with credits in an order that favours equal remaining amounts. Each pairing takes the smaller of
 * the two remainders, records it through SettleArticleAsync and lowers both in-memory balances.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;

public class SettleArticlesCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> DebitArticleCodes { get; set; }
    public IEnumerable<long> CreditArticleCodes { get; set; }
    public short? FiscalYear { get; set; }
}

internal sealed class SettleArticlesCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<SettleArticlesCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(SettleArticlesCommand request,
                                                        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The same false flag and fiscal year are used for both loads; only the article type and
        // the code list differ.
        var debitResult = await unitOfWork.DocumentRepository
            .GetArticlesBySettlementStateAsync(DebitCreditType.Debit,
                                               false,
                                               fiscalYear: request.FiscalYear,
                                               selectionCriteria: request.DebitArticleCodes.Join(","));

        var debitArticles = debitResult.Result;

        var creditResult = await unitOfWork.DocumentRepository
            .GetArticlesBySettlementStateAsync(DebitCreditType.Credit,
                                               false,
                                               fiscalYear: request.FiscalYear,
                                               selectionCriteria: request.CreditArticleCodes.Join(","));

        // OrderByDescending on a bool puts true first. Credits whose remaining amount matches a
        // debit remainder come before those that match none. The query is deferred, so the order is
        // recomputed from current balances on each outer pass.
        var creditArticles = creditResult.Result.OrderByDescending(d => debitArticles.Select(x => x.RemainedAmount).Contains(d.RemainedAmount));

        // تسویه بر اساس آرتیکل، مبلغ و ترازمانده
        foreach (var debitItem in debitArticles)
        {
            foreach (var creditItem in creditArticles)
            {
                // This is checked before each credit, so a debit settled in full stops taking
                // credits; credits at zero are skipped rather than ending the loop.
                if (debitItem.RemainedAmount == 0)
                    break;

                if (creditItem.RemainedAmount == 0)
                    continue;

                // Example: a debit of 50 against credits of 30 and then 40 settles 30 and 20,
                // leaving the second credit at 20 for the next debit.
                var settlementAmount = Math.Min(creditItem.RemainedAmount, debitItem.RemainedAmount);

                await unitOfWork.DocumentRepository.SettleArticleAsync(debitItem.Code,
                                                                       creditItem.Code,
                                                                       settlementAmount);

                creditItem.RemainedAmount -= settlementAmount;
                debitItem.RemainedAmount -= settlementAmount;
            }
        }

        // Success is reported with Data true regardless of how much was settled.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("تسویه آرتیکل ها انجام شد") };
    }
}
