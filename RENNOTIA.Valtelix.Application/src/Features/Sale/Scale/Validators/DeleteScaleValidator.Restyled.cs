/*
 * Validates DeleteScaleCommand in two stages. Code must be above zero, and only then is the scale
 * repository asked whether a scale with that Code exists.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators;
public class DeleteScaleValidator : AbstractValidator<DeleteScaleCommand>
{
    public DeleteScaleValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // The unit of work is taken once, when the validator is built, and is captured by the
        // async rule below.
        var unitOfWork=unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد ترازو وارد نشده است"))
            .DependentRules(() =>
            {
                // DependentRules runs this check only if Code > 0 passed. Code 0 yields just the
                // missing-code message and makes no repository call.
                RuleFor(c => c)
                .CustomAsync(async (c, context, token) =>
                {
                    if (!await unitOfWork.ScaleRepository.IsEntityExistsAsync(c.Code))
                        context.AddFailure(translate.GetValue("ترازو وجود ندارد"));
                });
            });
    }
}
