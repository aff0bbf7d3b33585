/*
 * Validates an accounting document's header against the current login. The fiscal year must be set
 * and match the login's current year, and the number, daily code and reference code must be
 * present. The date must be set and fall inside the login's fiscal year bounds.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;

public class DocumentValidator : AbstractValidator<DocumentParamDto>
{
    public DocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // CurrentYear is converted with ToShort(-1) first, so FiscalYear must equal that converted
        // value.
        RuleFor(c => c.FiscalYear)
            .NotEmpty().WithMessage(translate.GetValue("سال مالی نامعتبر است"))
            .Equal(tokenHelper.LoginInfo.CurrentYear.ToShort(-1)).WithMessage(translate.GetValue("سال مالی سند با سال مالی سیستم مغایر می باشد"));

        RuleFor(c => c.Number)
            .NotEmpty().WithMessage(translate.GetValue("شماره سند حسابداری وارد نشده است"));

        RuleFor(c => c.DailyCode)
            .NotEmpty().WithMessage(translate.GetValue("کد روزانه سند حسابداری وارد نشده است"));

        RuleFor(c => c.ReferenceCode)
            .NotEmpty().WithMessage(translate.GetValue("کد عطف سند حسابداری وارد نشده است"));

        RuleFor(c => c.Date)
            .CustomAsync(async (date, context, token) =>
            {
                var model = context.InstanceToValidate;

                // DateTime.MinValue marks an unset date, and the else-if keeps such a date from
                // also getting the range message.
                if (date == DateTime.MinValue)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: تاریخ سند نامعتبر است"), model.Number));
                }
                else if (date < tokenHelper.LoginInfo.StartSalMali.Value.Date || date > tokenHelper.LoginInfo.EndSalMali.Value)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: تاریخ سند در محدوده سال مالی نمی باشد"), model.Number));
                }
            });
    }
}
