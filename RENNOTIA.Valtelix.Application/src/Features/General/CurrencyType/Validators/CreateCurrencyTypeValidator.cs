/*
 * Validates creation of a currency type. It first applies the shared name and summary rules, then
 * checks the stored base currency. The async rule allows exactly one base currency: a new base
 * currency is rejected when one already exists, and a non-base currency is rejected while none
 * exists. As a result, the first currency created must be the base currency.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Validators;

public class CreateCurrencyTypeValidator : AbstractValidator<CreateCurrencyTypeCommand>
{
    public CreateCurrencyTypeValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        Include(new CurrencyTypeValidator(translate));

        RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                var uow = unitOfWorkContext.GetUnitOfWork();

                var existBaseCurrency = await uow.CurrencyTypeRepository.GetBaseAsync();
                if (c.IsBase && existBaseCurrency != null)
                {
                    context.AddFailure(translate
                        .InCaseOfEditBaseCurrencyOrSelectAnotherCurrencyAsBaseCurrencySystemShouldNotHaveDocument);
                }

                if (!c.IsBase && existBaseCurrency == null)
                {
                    context.AddFailure(translate.SystemMustHaveOneBaseCurrency);
                }
            });
    }
}
