/*
 * FluentValidation rules for DeleteSettleArticlesCommand: the source article code and the settled
 * article codes must both be non-empty, and each failure has its own translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;

public sealed class DeleteSettleArticleCommandValidator : AbstractValidator<DeleteSettleArticlesCommand>
{
    public DeleteSettleArticleCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.SourceArticleCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد آرتیکل مبدا وارد نشده"));

        RuleFor(c => c.SettledArticleCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد آرتیکل تسویه شده وارد نشده"));
    }
}
