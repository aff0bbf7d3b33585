/*
 * Validates a currency type update in two stages. First come the shared currency type rules and a
 * positive Code. Then, only if Code passes, an asynchronous check keeps the base currency in place
 * unless a change is allowed. Because of CustomAsync, the validator has to be run asynchronously.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Validators;

public class UpdateCurrencyTypeValidator : AbstractValidator<UpdateCurrencyTypeCommand>
{
    public UpdateCurrencyTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new CurrencyTypeValidator(translate));

        RuleFor(c => c.Code).GreaterThan(0)
            .WithMessage(translate.EnterCurrencyCode)
            .DependentRules(() =>
            {
                // Nested under DependentRules, this check runs only when Code > 0, so a missing
                // code never triggers the two repository queries.
                RuleFor(c => c).CustomAsync(async (c, context, token) =>
                {
                    CurrencyTypeDto baseCurrency =
                        await unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetBaseAsync(null);

                    // This keeps the current base currency from being unmarked. For example, with
                    // base code 3, a request for code 3 with IsBase false fails.
                    if (c.IsBase.Not() && baseCurrency.Code == c.Code)
                    {
                        context.AddFailure(translate.SystemMustHaveOneBaseCurrency);
                    }

                    // Moving the base flag to another currency is checked here. For example,
                    // marking code 5 as base while code 3 is base is allowed only when
                    // GetArticleCountAsync returns 0.
                    if (c.IsBase && baseCurrency.Code != c.Code)
                    {
                        long documentCount = await unitOfWorkContext.GetUnitOfWork().DocumentRepository
                            .GetArticleCountAsync();

                        if (documentCount > 0)
                        {
                            context.AddFailure(
                                translate.InCaseOfEditBaseCurrencyOrSelectAnotherCurrencyAsBaseCurrencySystemShouldNotHaveDocument);
                        }
                    }
                });
            });
    }
}
