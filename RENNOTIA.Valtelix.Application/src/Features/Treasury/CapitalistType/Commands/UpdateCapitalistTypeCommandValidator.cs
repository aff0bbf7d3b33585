/*
 * Validates updating a capitalist type. A non-empty code is required. An async rule then loads the
 * type by code and fails if the repository returns null.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;
public sealed class UpdateCapitalistTypeCommandValidator : AbstractValidator<UpdateCapitalistTypeCommand>
{
    public UpdateCapitalistTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
         .NotEmpty().WithMessage(translate.GetValue("کد نوع تنخواه دار وارد نشده است"))
        .DependentRules(() =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                var type = await unitOfWork.CapitalistTypeRepository.GetAsync(code);
                if (type == null)
                {
                    context.AddFailure(translate.GetValue("نوع تنخواه دار وجود ندارد"));
                }
            });

        });
        // CapitalistTypeCommandValidator's rules run alongside the code checks and report into the
        // same result.
        Include(new CapitalistTypeCommandValidator(translate));
    }
}
