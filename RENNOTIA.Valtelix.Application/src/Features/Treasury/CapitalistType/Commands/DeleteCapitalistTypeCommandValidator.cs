/*
 * Validates deleting a capitalist type. The code must be non-empty. Only then does an async check
 * ask the capitalist repository whether any capitalist still links to that type, adding a failure
 * if one does.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;
public sealed class DeleteCapitalistTypeCommandValidator :AbstractValidator<DeleteCapitalistTypeCommand>
{

    public DeleteCapitalistTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
         .NotEmpty().WithMessage(translate.GetValue("کد نوع تنخواه دار وارد نشده است"))
        .DependentRules(() =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                if(await unitOfWork.CapitalistRepository.HasLinkCapitalistTypeAsync(code))
                {
                    context.AddFailure(translate.GetValue("نوع تنخواه دار در تعریف تنخواه دار استفاده شده. امکان حذف وجود ندارد"));
                }
            });
            
        });

    }
}
