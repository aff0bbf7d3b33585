/*
 * Validates a cheque book delete command. Code must be present. The book must exist, and it must
 * have no link in the treasury documents. The existence and link checks are async and run against
 * one unit of work that is taken when the validator is built. They run only after the not-empty
 * check passes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators
{
    public class DeleteChequeBookValidator : AbstractValidator<DeleteChequeBookCommand>
    {
        public DeleteChequeBookValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            // Resolved once in the constructor, so every validation by this instance uses this
            // unit of work.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            
            RuleFor(c => c.Code)
                .NotEmpty().WithMessage(translate.GetValue("کد دسته چک وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c.Code)
                        .CustomAsync(async (code, context, token) =>
                            {
                                var banner = await unitOfWork.ChequeBookRepository.GetAsync(code);
                                if (banner is null)
                                {
                                    context.AddFailure(translate.GetValue("دسته چک وجود ندارد"));
                                    // Stops early so a book that does not exist is not also
                                    // checked for links, which would report a second error.
                                    return;
                                }

                                // A book that a treasury document links to cannot be deleted; this
                                // adds the failure but does not throw.
                                var result = await unitOfWork.TreasuryDocumentRepository.HasLinkChequeBookAsync(code);
                                if (result)
                                {
                                    context.AddFailure(translate.GetValue("امکان حذف به دلیل صدور چک پرداختی وجود ندارد"));
                                }
                            }
                        );
                });
        }
    }
}
