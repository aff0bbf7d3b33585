/*
 * Validates a cheque book update command. It checks that Code is present and that the book exists,
 * using a unit of work taken when the validator is built. It then applies all the shared
 * ChequeBookValidator rules to the same command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators
{
    public class UpdateChequeBookValidator : AbstractValidator<UpdateChequeBookCommand>
    {
        public UpdateChequeBookValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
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
                                }
                            }
                        );
                });
            
            // The shared rules are added whatever the result of the Code checks, so field errors
            // and a missing book can be reported together.
            Include(new ChequeBookValidator(translate));
        }
    }
}
