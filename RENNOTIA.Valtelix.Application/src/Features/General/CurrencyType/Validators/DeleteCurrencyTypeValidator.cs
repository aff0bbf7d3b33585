/*
 * Blocks deletion of a currency type that is still in use or is the base currency. Each check is a
 * separate async rule on Code that gets the unit of work and asks one repository. All three run
 * only when the code is positive.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Validators;

public class DeleteCurrencyTypeValidator : AbstractValidator<DeleteCurrencyTypeCommand>
{
    public DeleteCurrencyTypeValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        // DependentRules keeps the repository lookups from running for a zero or negative code,
        // which gets only the enter-code message.
        RuleFor(c => c.Code).GreaterThan(0L).WithMessage(translate.EnterCurrencyCode).DependentRules(() =>
        {
            RuleFor(p => p.Code).MustAsync(async (code,token) => 
            {
                var uow = unitOfWorkContext.GetUnitOfWork();
                var exist = await uow.CurrencyRateRepository.HasLinkCurrencyTypeAsync(code);
                return !exist;
            }).WithMessage(translate.ForThisCurrencyExchangeRateDefined_DeleteImpossible);
            
            RuleFor(p => p.Code).MustAsync(async (code,token) =>
            {
                var uow = unitOfWorkContext.GetUnitOfWork();
                var exist = await uow.DetailAccountRepository.HasLinkCurrencyTypeAsync(code);
                return !exist;
            }).WithMessage(translate.ForThisCurrencyTafsilDefined_DeleteImpossible);
            
            // Comparing the code against the stored base currency's code stops the base currency
            // itself from being deleted.
            RuleFor(p => p.Code).MustAsync(async (code, token) =>
            {
                var uow = unitOfWorkContext.GetUnitOfWork();
                var baseCurrency = await uow.CurrencyTypeRepository.GetBaseAsync();
                return baseCurrency.Code != code;
            }).WithMessage(translate.SystemMustHaveOneBaseCurrency);
        });
    }
}
