/*
 * Validates a delete request for a detail account by its Code. An empty code fails at once.
 * Otherwise one async check asks several repositories whether the account exists or is still
 * linked to correspondents, bank accounts, cash desks, accounting documents, stores or shopping
 * centers. Each link found adds its own formatted failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Validators
{
    public class DeleteDetailAccountValidator : AbstractValidator<DeleteDetailAccountCommand>
    {
        public DeleteDetailAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // CascadeMode.Stop keeps the repository queries from running when Code is empty.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop)
                .NotEmpty().WithMessage(translate.GetValue("کد یا شناسه حساب تفصیل نامعتبر است"))
                .CustomAsync( async (code, context, token) =>
                {
                    // No check returns early, so every failure is collected together. For example,
                    // a code that is not registered still runs all six link queries.
                    if (!await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(translate.TafsilIdNotRegisteredInSystem);
                    }
                    // Each link message is built by formatting the code into a translated
                    // template, so the user sees which account blocks the delete.
                    if (await unitOfWork.CorrespondentRepository.HasLinkDetailAccountAsync(code))
                    {
                        context.AddFailure(string.Format(translate.Format_Tafsil_HasCustomer_DeleteImpossible, code));
                    }
                    if (await unitOfWork.BankAccountRepository.HasLinkDetailAccountAsync(code))
                    {
                        context.AddFailure(string.Format(translate.Format_Tafsil_HasBank_DeleteImpossible, code));
                    }
                    if (await unitOfWork.CashDeskRepository.HasLinkDetailAccountAsync(code))
                    {
                        context.AddFailure(string.Format(translate.Format_ForTafsil_TreasuryCashDeskDefined_DeleteImpossible, code));
                    }
                    if (await unitOfWork.DocumentRepository.HasLinkDetailAccountAsync(code))
                    {
                        context.AddFailure(string.Format(translate.Format_Tafsil_HasAccountDocument_DeleteImpossible, code));
                    }
                    if (await unitOfWork.StoreRepository.HasLinkDetailAccountAsync(code))
                    {
                        context.AddFailure(string.Format(translate.Format_Tafsil_HasStore_DeleteImpossible, code));
                    }
                    if (await unitOfWork.ShoppingCenterRepository.HasLinkDetailAccountAsync(code))
                    {
                        context.AddFailure(string.Format(translate.Format_Tafsil_HasShoppingCenter_DeleteImpossible, code));
                    }
                    
                });
        }
    }
}
