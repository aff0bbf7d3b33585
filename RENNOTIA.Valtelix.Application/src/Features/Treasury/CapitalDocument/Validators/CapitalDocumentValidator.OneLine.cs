/*
 * Holds the shared FluentValidation rules for capital document parameters, which the create and
 * update validators include. Capitalist code, date and summary must be non-empty. The date must
 * fall in the current fiscal year, which is fetched through MediatR. Every line item needs a
 * summary and a tracking date.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using Utils;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class CapitalDocumentValidator : AbstractValidator<CapitalDocumentParamDto>
{
    public CapitalDocumentValidator(ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        RuleFor(c => c.CapitalistCode).NotEmpty().WithMessage(translate.FunderNotEnteredCorrectly);
        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.DocumentDateNotEnteredCorrectly);
        RuleFor(c => c.Summary).NotEmpty().WithMessage(translate.DocumentDescriptionNotEnteredCorrectly);

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            try
            {
                var yearList = await mediator.Send(new GetAllFiscalYearQuery());
                // Single throws when no year or several years are flagged current, and the catch
                // below turns any such exception into one generic failure.
                var fiscalYear = yearList.Data.Result.Single(x => x.IsCurrent == true);

                // Both bounds are inclusive, so a date equal to FromDate or ToDate passes.
                if (command.Date < fiscalYear.FromDate || command.Date > fiscalYear.ToDate)
                {
                    context.AddFailure($"شما مجاز به ثبت سند در این تاریخ نمی باشید تاریخ سند باید برای سال {tokenHelper.LoginInfo.CurrentYear} باشد ");
                }
            }
            catch
            {
                context.AddFailure("تاریخ سند صحیح نمی باشد");
            }

            // Row numbers in messages are one-based, so the first item is reported as row 1.
            long row = 0;
            foreach (var item in command.Items)
            {
                if (item.Summary.IsEmpty())
                {
                   context.AddFailure(string.Format(translate.Format_Row_DescriptionNotEntered, row + 1));
                }

                // An unset DateTime holds MinValue, which is how a missing tracking date shows up
                // here.
                if (item.TrackingDate == DateTime.MinValue)
                {
                    context.AddFailure(string.Format(translate.Format_Row_TrackingDateNotEntered, row + 1));
                }
                
                row++;
            }
        });
    }
}
