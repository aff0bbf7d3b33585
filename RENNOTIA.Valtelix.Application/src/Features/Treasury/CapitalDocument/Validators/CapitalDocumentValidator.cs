/*
 * Shared FluentValidation rules for capital document parameters, pulled into the create and update
 * validators through Include. Three synchronous rules require a capitalist code, a date and a
 * summary. One async rule then checks the date against the current fiscal year, which it fetches
 * through MediatR, and walks the items to report each bad row by a 1-based number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using MediatR;
using System.Linq;
using Utils;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class CapitalDocumentValidator :AbstractValidator<CapitalDocumentParamDto>
{
    public CapitalDocumentValidator(ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        RuleFor(c => c.CapitalistCode)
             .NotEmpty().WithMessage(translate.FunderNotEnteredCorrectly);
        RuleFor(c => c.Date)
           .NotEmpty().WithMessage(translate.DocumentDateNotEnteredCorrectly);
        RuleFor(c => c.Summary)
            .NotEmpty().WithMessage(translate.DocumentDescriptionNotEnteredCorrectly);
        
        RuleFor(c => c)
           .CustomAsync(async (command, context, token) =>
           {
               try
               {
                   // Any exception in this block becomes the generic date failure in the catch.
                   // That includes Single finding zero or several years marked current.
                   var fiscalYear = (await mediator.Send(new GetAllFiscalYearQuery())).Data.Result.Single(x => x.IsCurrent);
                   // Both bounds are inclusive, so a date equal to FromDate or ToDate passes.
                   if (command.Date < fiscalYear.FromDate || command.Date > fiscalYear.ToDate)
                       context.AddFailure(
                           $"شما مجاز به ثبت سند در این تاریخ نمی باشید تاریخ سند باید برای سال {tokenHelper.LoginInfo.CurrentYear} باشد ");
               }
               catch
               {
                   context.AddFailure("تاریخ سند صحیح نمی باشد");

               }
                // The item loop runs whether or not the date check failed, so every problem is
                // reported in one pass. Messages use i+1, so the first item is row 1.
                long i = 0;

                foreach (var item in command.Items)
               {
                   if (item.Summary.IsEmpty())
                   {
                        context.AddFailure(string.Format(translate.Format_Row_DescriptionNotEntered, i+1));
                   }
                    // An unset DateTime defaults to MinValue, so this catches items whose tracking
                    // date was never supplied.
                    if (item.TrackingDate == DateTime.MinValue)
                    {
                        context.AddFailure(string.Format(translate.Format_Row_TrackingDateNotEntered, i+1));
                    }
                    i++;
               }

           });
    }
}
