/*
 * Checks a request to cancel orders by invoice serial before the cancel runs. The constructor
 * fixes the fiscal year from the login token. Two rules then run on each validation: the serial
 * list must not be empty, and every header the repository returns for those serials in that year
 * is checked for blocking states, each adding its own failure.
 */
using FluentValidation;
using JetBrains.Annotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

[UsedImplicitly]
public class CancelOrderingValidator : AbstractValidator<CancelOrderingCommand>
{
    public CancelOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Read once when the validator is built and captured by the async rule, so every
        // validation by this instance uses the login's current year from construction time.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        RuleFor(c => c.InvoiceSerials)
            .NotEmpty()
            .WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(command.InvoiceSerials,
                    fiscalYear);
                // Only returned headers are checked, so a serial with no header in this year adds
                // no failure. The two checks are independent: a header that has an accounting
                // document number and is also confirmed yields two failures.
                foreach (var header in headers)
                {
                    if (header.AccDocumentNumber.HasValue)
                    {
                        //سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان ابطال آن وجود ندارد
                        context.AddFailure(string.Format(
                            translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان ابطال آن وجود ندارد"),
                            header.Serial));
                    }
                    
                    if (header.IsCertained)
                    {
                        //سفارش با سریال فاکتور {0} تایید شده است امکان ابطال آن وجود ندارد
                        context.AddFailure(string.Format(
                            translate.GetValue("سفارش با سریال فاکتور {0} تایید شده است امکان ابطال آن وجود ندارد"),
                            header.Serial));

                    }
                }
            });

    }
}
