/*
 * Validates a create request. It requires at least one document number. When the date type is
 * ManualDate, it also requires DateLocal to parse to a date inside the logged-in fiscal year.
 * Other date types skip the date checks entirely.
 */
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
        RuleFor(c => c.DocumentNumbers).NotEmpty().WithMessage(translate.NoDocumentSelected);

        RuleFor(c => c).Custom((c, context) =>
        {
            if (c.DateType ==  ReferenceDocumentDateType.ManualDate)
            {
                DateTime? dateMiladi = c.DateLocal.GetSystemDate();
                // A null date fails here. The range test below then compares against null, which
                // is false both ways, so only this one failure is reported.
                if (dateMiladi == null)
                {
                    context.AddFailure(translate.DocumentRegistrationDateNotEnteredCorrectly);
                }

                // The end bound is stretched to 23:59:59 of the last day. With EndSalMali at
                // midnight of that day, a date of 14:00 on it still passes. EndSalMali must have a
                // value, or .Value throws.
                if (dateMiladi < tokenHelper.LoginInfo.StartSalMali || dateMiladi > tokenHelper.LoginInfo.EndSalMali!.Value.AddHours(23).AddMinutes(59).AddSeconds(59))
                {
                    context.AddFailure(translate.DocumentDateNotInFiscalYear);
                }
            }
        });
    }
}
