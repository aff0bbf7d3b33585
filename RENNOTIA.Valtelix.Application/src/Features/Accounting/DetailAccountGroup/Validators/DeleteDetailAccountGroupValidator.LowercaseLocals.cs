/*
 * FluentValidation rule for deleting a detail account group by code. Because of Cascade Stop, the
 * async check runs only once the code is greater than zero. That check looks for detail accounts
 * and subsidiary accounts linked to the group, then for a key-value entry stored under the code's
 * text. Each link found adds its own failure, so one request can report several reasons at once.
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
        IUnitOfWork unitofwork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(s => s.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("کد گروه تفصیل نامعتبر است"))
            .CustomAsync(async (code, context, token) =>
            {
                if (await unitofwork.DetailAccountRepository.HasLinkDetailAccountGroupAsync(code))
                {
                    context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای سطح تفصیلی می باشد، امکان حذف وجود ندارد"), code));
                }
                if (await unitofwork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(code))
                {
                    context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با معین می باشد، امکان حذف وجود ندارد"), code));
                }

                // The entry is looked up by the code's decimal text. Only the descriptions
                // Person_Group, Bankha_Group and Sandoog_Group block deletion, each with its own
                // message. Any other description, or a missing entry, adds no failure.
                var keyvalue = await unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetAsync(code.ToString());
                if (keyvalue != null)
                {
                    if (keyvalue.Description == "Person_Group")
                        context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با گروه تفصیل اشخاص (حساب های پیشفرض حسابداری) می باشد، امکان حذف وجود ندارد"), code));
                    else if (keyvalue.Description == "Bankha_Group")
                        context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با گروه تفصیل بانک ها (حساب های پیشفرض دریافت و پرداخت) می باشد، امکان حذف وجود ندارد"), code));
                    else if (keyvalue.Description == "Sandoog_Group")
                        context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با گروه تفصیل صندوق ها (حساب های پیشفرض دریافت و پرداخت) می باشد، امکان حذف وجود ندارد"), code));
                }
            });
    }
}
