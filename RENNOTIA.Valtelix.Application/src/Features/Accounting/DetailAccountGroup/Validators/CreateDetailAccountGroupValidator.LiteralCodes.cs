/*
 * FluentValidation rules for creating a detail account group. The name must be present and at most
 * 255 characters, the id must be non-empty, and the level must be a defined enum value other than
 * Undefined. A final async rule over the whole command combines the id with a level-dependent type
 * code and asks the repository whether an entity with that combined id already exists. The same
 * rule also compares the id's text length with the group length taken from the login info.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Validators;

public class CreateDetailAccountGroupValidator : AbstractValidator<CreateDetailAccountGroupCommand>
{
    public CreateDetailAccountGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        IUnitOfWork unitofwork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(s => s.Name).NotEmpty().WithMessage(translate.GetValue("نام گروه تفصیل وارد نشده است")).MaximumLength(255)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام گروه تفصیل بیش از حد مجاز است"));
        RuleFor(c => c.Id).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.GetValue("شناسه گروه تفصیل وارد نشده"));
        RuleFor(c => c.Level)
            .IsInEnum().WithMessage(translate.GetValue("سطح گروه تفصیل وارد نشده است"))
            .NotEqual(DetailAccountLevel.Undefined).WithMessage(translate.GetValue("سطح گروه تفصیل نامعتبر است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // Any level other than Person, Staff or Other maps to 0, so Undefined and unlisted
            // values still reach the existence check.
            var typeCode = command.Level switch
            {
                DetailAccountLevel.Person => 992,
                DetailAccountLevel.Staff => 991,
                DetailAccountLevel.Other => 990,
                _ => 0
            };
            var fullAccountId = (typeCode + command.Id).ToLong(-1);
            if (await unitofwork.DetailAccountGroupRepository.IsEntityExistsAsync(fullAccountId))
            {
                context.AddFailure(string.Format(translate.GetValue("شناسه {0} قبلا در سیستم ثبت شده است") ,command.Id));
            }

            // This check is independent of the existence check above. A duplicate id of the wrong
            // length therefore reports two failures, and the length always comes from the current
            // login info rather than a constant.
            if (command.Id.ToStringEmpty().Length != tokenHelper.LoginInfo.DetailAccountGroupLength)
            {
                context.AddFailure(string.Format(translate.GetValue("شناسه حساب گروه تفصیل باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.DetailAccountGroupLength));
            }
        });
    }
}
