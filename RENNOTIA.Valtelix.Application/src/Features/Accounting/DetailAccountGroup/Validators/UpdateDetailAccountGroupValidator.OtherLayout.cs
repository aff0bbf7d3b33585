/*
 * Validates an edit of a detail account group: the code must be non-zero and exist in the
 * repository, and the name must be present and short enough.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Validators;

public class UpdateDetailAccountGroupValidator : AbstractValidator<UpdateDetailAccountGroupCommand>
{
    public UpdateDetailAccountGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once here and captured by the async rule below.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // CascadeMode.Stop means a zero code fails NotEmpty alone and skips the repository lookup.
        // A non-zero code that isn't found gets the same message.
        RuleFor(c => c.Code)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد گروه تفصیل نا معتبر است"))
            .CustomAsync(async (code, context, token) =>
            {
                if (!await unitOfWork.DetailAccountGroupRepository.IsEntityExistsAsync(code))
                {
                    context.AddFailure(translate.GetValue("کد گروه تفصیل نا معتبر است"));
                }
            });

        // Name fails when null, empty or whitespace, or when it is longer than 255 characters.
        RuleFor(s => s.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام گروه تفصیل وارد نشده است"))
            .MaximumLength(255)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام گروه تفصیل بیش از حد مجاز است"));
    }
}
