/*
 * Allows deleting a capitalist type only when its code is given and no capitalist definition links
 * to it, which it checks through the capitalist repository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Shared.Common.GenericObject;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

public sealed class DeleteCapitalistTypeCommandValidator :AbstractValidator<DeleteCapitalistTypeCommand>
{
    public DeleteCapitalistTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork= unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد نوع تنخواه دار وارد نشده است"))
            .DependentRules(() => RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                if (await unitOfWork.CapitalistRepository.HasLinkCapitalistTypeAsync(code))
                {
                    context.AddFailure(translate.GetValue("نوع تنخواه دار در تعریف تنخواه دار استفاده شده. امکان حذف وجود ندارد"));
                }
            }));

    }
}
