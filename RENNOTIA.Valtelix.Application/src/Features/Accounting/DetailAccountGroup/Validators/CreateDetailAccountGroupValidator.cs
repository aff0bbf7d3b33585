/*
 * Validates a request to create a detail account group. Name must be present and at most 255
 * characters, Id must be present, and Level must be a defined value other than None. A
 * whole-command async rule then checks the stored key and the length of Id. Messages go through
 * translate, and the length limit comes from the login info of tokenHelper.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using Utils;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Validators;
public class CreateDetailAccountGroupValidator : AbstractValidator<CreateDetailAccountGroupCommand>
{
    public CreateDetailAccountGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(s => s.Name).NotEmpty()
        .WithMessage(translate.GetValue("نام گروه تفصیل وارد نشده است"))
        .MaximumLength(255)
        .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام گروه تفصیل بیش از حد مجاز است"));

        RuleFor(c => c.Id).Cascade(CascadeMode.Stop)
                .NotEmpty()
                .WithMessage(translate.GetValue("شناسه گروه تفصیل وارد نشده"));

        // With the default cascade both checks run; None passes IsInEnum, and NotEqual then
        // rejects it.
        RuleFor(c => c.Level).IsInEnum()
        .WithMessage(translate.GetValue("سطح گروه تفصیل وارد نشده است"))
        .NotEqual(DetailAccountLevel.None)
        .WithMessage(translate.GetValue("سطح گروه تفصیل نامعتبر است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // The prefix is the integer value of the level's default-account enum member, written
            // as decimal text; levels other than A, S and D get "0".
            var id = command.Level switch
            {
                DetailAccountLevel.A => ((int)DetailAccountGroupDefaultAccounts.Clearing).ToString(),
                DetailAccountLevel.S => ((int)DetailAccountGroupDefaultAccounts.SubsidiaryBalance).ToString(),
                DetailAccountLevel.D => ((int)DetailAccountGroupDefaultAccounts.DetailBalance).ToString(),
                _ => 0.ToString()
            };

            // The stored key is the prefix text followed by the text of Id, so Id 12 under the "0"
            // prefix gives "012" before conversion to a long.
            var fullId = (id + command.Id).ToLong();

            if (await unitOfWork.DetailAccountGroupRepository.IsEntityExistsAsync(fullId))
            {
                context.AddFailure(string.Format(translate.GetValue("شناسه {0} قبلا در سیستم ثبت شده است"), command.Id));
            }

            // This check runs whatever the existence check found, so both failures can be reported
            // together.
            if (command.Id.ToStringEmpty().Length != tokenHelper.LoginInfo.DetailAccountGroupLength)
            {
                context.AddFailure(string.Format(translate.GetValue("شناسه حساب گروه تفصیل باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.DetailAccountGroupLength));
            }
        });
    }
}
