/*
 * Validates an update command. The code must be non-empty and must match an existing cheque book,
 * checked asynchronously against the unit of work captured at construction. The shared
 * ChequeBookValidator field rules apply as well. Because of the async rule, callers must use
 * ValidateAsync.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators;

public class UpdateChequeBookValidator : AbstractValidator<UpdateChequeBookCommand>
{
    public UpdateChequeBookValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد دسته چک وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        if (await unitOfWork.ChequeBookRepository.GetAsync(code) == null)
                        {
                            context.AddFailure(translate.GetValue("دسته چک وجود ندارد"));
                        }
                    });
            });
        // The included field rules run whether or not the code checks pass. A missing cheque book
        // and an invalid name can therefore be reported together.
        Include(new ChequeBookValidator(translate));
    }
}
