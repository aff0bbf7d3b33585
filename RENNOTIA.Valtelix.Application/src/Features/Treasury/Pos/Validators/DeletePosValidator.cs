/*
 * Checks a delete request: the code must be non-empty, must name an existing terminal, and must
 * not be linked to treasury documents.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Validators;

public class DeletePosValidator :AbstractValidator<DeletePosCommand>
{
    public DeletePosValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.BankCodeNotEnteredCorrectly);

        // Both checks run on every call, so an unknown code can yield two failures; the unit of
        // work is taken once in the constructor and captured by this lambda.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            if (await unitOfWork.PosRepository.GetAsync(command.Code) == null)
            {
                context.AddFailure(translate.GetValue("کارت خوان وجود ندارد"));
            }
            
            if (await unitOfWork.TreasuryDocumentRepository.HasLinkBankAccountAsync(command.Code))
            {
                context.AddFailure(translate.GetValue("کارت خوان در اسناد دریافت پرداخت استفاده شده امکان حذف وجود ندارد"));
            }
        });
    }
}
