/*
 * Checks a confirm or un-confirm request for orders in the login's current fiscal year. Besides
 * requiring a non-empty serial list, it loads the headers for the serials. Depending on
 * IsConfirmed, it adds a failure for each header that blocks the requested direction.
 */
using FluentValidation;
using JetBrains.Annotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;
[UsedImplicitly]
public class ConfirmOrderingValidator : AbstractValidator<ConfirmOrderingCommand>
{
    public ConfirmOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,ITokenHelper  tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Captured when the validator is built and reused by the async rule for every header
        // lookup made by this instance.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        RuleFor(c => c.InvoiceSerials)
            .NotEmpty()
            .WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(command.InvoiceSerials,fiscalYear);
                // The direction decides the check. Un-confirming (IsConfirmed false) fails for a
                // header with an accounting document number, and confirming fails for a canceled
                // header. Canceled state is not checked when un-confirming, and accounting
                // documents are not checked when confirming.
                foreach (var header in headers)
                {
                    if (command.IsConfirmed.Not())
                    {
                        if (header.AccDocumentNumber.HasValue)
                        {
                            //سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان برگشت از تایید آن وجود ندارد
                            context.AddFailure(string.Format(
                                translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان برگشت از تایید آن وجود ندارد"),
                                header.Serial));
                        }
                    }
                    if (command.IsConfirmed && header.IsCanceled)
                    {
                        //سفارش با سریال فاکتور {0} ابطال شده است امکان تایید وجود ندارد
                        context.AddFailure(string.Format(
                            translate.GetValue("سفارش با سریال فاکتور {0} ابطال شده است امکان تایید وجود ندارد"),
                            header.Serial));

                    }
                }
            });
        
    }
}
