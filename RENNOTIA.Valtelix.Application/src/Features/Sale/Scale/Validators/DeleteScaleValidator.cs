/*
 * Validates a scale delete in two stages. Code must first be positive, and only then is the
 * scale's existence checked asynchronously against ScaleRepository.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators
{
    using Commands;
    using Contracts.IHelpers;
    using Contracts.IRepositories;
    using FluentValidation;

    public class DeleteScaleValidator : AbstractValidator<DeleteScaleCommand>
    {
        public DeleteScaleValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            ITokenHelper tokenHelper)
        {

            // The unit of work is taken once, at construction, and captured by the async rule, so
            // every validation by this validator instance uses the same one.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code)
                .Cascade(CascadeMode.Stop)
                .GreaterThan(0).WithMessage(translate.GetValue("کد ترازو وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c)
                    .CustomAsync(async (c, context, token) =>
                    {
                        if (!await unitOfWork.ScaleRepository.IsEntityExistsAsync(c.Code))
                        {
                            context.AddFailure(translate.GetValue("ترازو وجود ندارد"));
                        }
                    });
                });
        }
    }
}
