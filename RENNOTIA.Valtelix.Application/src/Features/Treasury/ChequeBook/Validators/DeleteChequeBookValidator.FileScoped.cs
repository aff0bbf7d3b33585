/*
 * Checks a delete command in two stages. The code must be non-empty first. Then an async check
 * confirms that the cheque book exists and that no treasury document is linked to it. The async
 * rule means callers must use ValidateAsync, because FluentValidation throws if a validator with
 * async rules is run synchronously.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators;

public class DeleteChequeBookValidator : AbstractValidator<DeleteChequeBookCommand>
{
    public DeleteChequeBookValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and the async rule captures
        // it. Every validation run by this instance uses that same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد دسته چک وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        // Existence is checked first. The early return stops the link check from
                        // running for a code that has no record, so at most one database failure
                        // is reported.
                        if (await unitOfWork.ChequeBookRepository.GetAsync(code) == null)
                        {
                            context.AddFailure(translate.GetValue("دسته چک وجود ندارد"));
                            return;
                        }

                        // A cheque book that treasury documents refer to is refused, and the added
                        // message is the failure the caller sees.
                        if (await unitOfWork.TreasuryDocumentRepository.HasLinkChequeBookAsync(code))
                        {
                            context.AddFailure(translate.GetValue("امکان حذف به دلیل صدور چک پرداختی وجود ندارد"));
                            return;
                        }
                    });
            });
    }
}
