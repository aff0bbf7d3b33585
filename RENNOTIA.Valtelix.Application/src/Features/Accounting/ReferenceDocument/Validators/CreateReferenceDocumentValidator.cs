using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Validators;
public class CreateReferenceDocumentValidator : AbstractValidator<CreateReferenceDocumentCommand>
{
    public CreateReferenceDocumentValidator(ITranslate translate, ITokenHelper tokenHelper)
    {
        // NotEmpty fails for a null list as well as an empty one.
        RuleFor(c => c.DocumentNumbers)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelected);

        RuleFor(c => c)
            .Custom((c, context) =>
            {
                //اگر تاریخ را دستی انتخاب کرده باشد لازم است به مقدار تاریخ تسویه شفاف سازی داشته باشیم
                if (c.DateType == ReferenceDocumentDateType.ManualDate)
                {
                    // Only a manual date is checked. Every other DateType skips both rules.
                    var date = c.DateLocal.GetSystemDate();
                    if (!date.HasValue)
                    {
                        context.AddFailure(translate.DocumentRegistrationDateNotEnteredCorrectly);
                    }

                    // When date is null both comparisons are false, so an unparsable date adds only
                    // the first failure. The end bound is moved to 23:59:59, so 18:00 on the last
                    // fiscal day still passes.
                    if (date < tokenHelper.LoginInfo.StartSalMali ||
                        date > tokenHelper.LoginInfo.EndSalMali!.Value.AddHours(23).AddMinutes(59).AddSeconds(59))
                    {
                        context.AddFailure(translate.DocumentDateNotInFiscalYear);
                    }
                }
            });
    }
}
