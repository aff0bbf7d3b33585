/*
 * FluentValidation rules for SettleArticlesCommand that require at least one debit code and one
 * credit code, each reported with its own translated message; the fiscal year is not checked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;

public sealed class SettlementArticlesCommandValidator : AbstractValidator<SettleArticlesCommand>
{
    public SettlementArticlesCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.DebitArticleCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد آرتیکل بدهکار وارد نشده است"));

        RuleFor(c => c.CreditArticleCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد آرتیکل بستانکار وارد نشده است"));
    }
}
