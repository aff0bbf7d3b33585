/*
 * Validates a request to delete a detail account group by its Code. A code above zero is required,
 * and only then are the links that forbid deletion checked. A separate failure is added for each
 * of these: detail accounts tied to the group, subsidiary accounts tied to it, and a key-value
 * entry whose description is Person_Group, Bankha_Group or Sandoog_Group.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Validators;

public class DeleteDetailAccountGroupValidator : AbstractValidator<DeleteDetailAccountGroupCommand>
{
    public DeleteDetailAccountGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Cascade Stop means a code of zero or less fails once and skips the database lookups in
        // the async check.
        RuleFor(s => s.Code).Cascade(CascadeMode.Stop)
                .GreaterThan(0)
                .WithMessage(translate.GetValue("کد گروه تفصیل نامعتبر است"))
                .CustomAsync(async (code, context, token) =>
                {
                    if (await unitOfWork.DetailAccountRepository.HasLinkDetailAccountGroupAsync(code))
                    {
                        context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای سطح تفصیلی می باشد، امکان حذف وجود ندارد"), code));
                    }

                    if (await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(code))
                    {
                        context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با معین می باشد، امکان حذف وجود ندارد"), code));
                    }

                    // The key-value entry is keyed by the code's decimal text, and when none
                    // exists no further failure is added.
                    var keyValue = await unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetAsync(code.ToString());
                    if (keyValue != null)
                    {
                        // Descriptions are compared exactly and case-sensitively, and any other
                        // description adds no failure.
                        if (keyValue.Description == "Person_Group")
                        {
                            context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با گروه تفصیل اشخاص (حساب های پیشفرض حسابداری) می باشد، امکان حذف وجود ندارد"), code));
                        }
                        else if (keyValue.Description == "Bankha_Group")
                        {
                            context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با گروه تفصیل بانک ها (حساب های پیشفرض دریافت و پرداخت) می باشد، امکان حذف وجود ندارد"), code));
                        }
                        else if (keyValue.Description == "Sandoog_Group")
                        {
                            context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با گروه تفصیل صندوق ها (حساب های پیشفرض دریافت و پرداخت) می باشد، امکان حذف وجود ندارد"), code));
                        }
                    }
                });
    }
}
