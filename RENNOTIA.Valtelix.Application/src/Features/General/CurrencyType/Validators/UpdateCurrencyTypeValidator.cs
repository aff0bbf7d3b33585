/*
 * Validates a currency type edit in two stages. The shared CurrencyTypeValidator rules always run,
 * and the Code must be above zero. Only when the Code passes does an async check run, because of
 * DependentRules, and compare the request with the stored base currency. That check stops the
 * current base from losing its flag, and stops another type from becoming base while any article
 * exists.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Validators;

public class UpdateCurrencyTypeValidator : AbstractValidator<UpdateCurrencyTypeCommand>
{
    public UpdateCurrencyTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new CurrencyTypeValidator(translate));
 
        RuleFor(c => c.Code)
            .GreaterThan(0)
            .WithMessage(translate.EnterCurrencyCode)
            .DependentRules(() =>
            {
                RuleFor(c => c).CustomAsync(async (c, context, token) =>
                {
                    var baseCurrencyType = await unitOfWorkContext.GetUnitOfWork()
                        .CurrencyTypeRepository.GetBaseAsync();

                    // Example: the base has Code 3 and the request edits Code 3 with IsBase false,
                    // so the edit is refused.
                    if (c.IsBase.Not() && baseCurrencyType.Code == c.Code)
                    {
                        context.AddFailure(translate.SystemMustHaveOneBaseCurrency);
                    }

                    // Making a different type the base fails once GetArticleCountAsync returns
                    // more than zero. Editing the current base with IsBase still true skips this
                    // check.
                    if (c.IsBase && baseCurrencyType.Code != c.Code)
                    {
                        var documentCount = await unitOfWorkContext.GetUnitOfWork()
                            .DocumentRepository.GetArticleCountAsync();

                        if (documentCount > 0)
                        {
                            context.AddFailure(translate
                                .InCaseOfEditBaseCurrencyOrSelectAnotherCurrencyAsBaseCurrencySystemShouldNotHaveDocument);
                        }
                    }
                });
            });
    }
}
