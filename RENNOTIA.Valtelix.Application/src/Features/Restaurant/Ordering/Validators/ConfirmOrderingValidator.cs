/*
 * Validates a confirm or unconfirm request for invoice serials in the logged-in user's current
 * fiscal year. After requiring a non-empty serial list, the async rule loads the headers and
 * checks each one according to IsConfirmed. Unconfirming fails for a header with an accounting
 * document, and confirming fails for a canceled header.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class ConfirmOrderingValidator : AbstractValidator<ConfirmOrderingCommand>
    {
        public ConfirmOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

            RuleFor(c => c.InvoiceSerials).NotEmpty().WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(command.InvoiceSerials, fiscalYear);
                foreach (var header in headers)
                {
                    // Each direction checks only its own condition. With IsConfirmed false a
                    // canceled header passes, and with IsConfirmed true a header with an
                    // accounting document passes.
                    if (!command.IsConfirmed)
                    {
                        if (header.AccDocumentNumber.HasValue)
                            context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان برگشت از تایید آن وجود ندارد"), header.Serial));
                    }
                    if (command.IsConfirmed && header.IsCanceled)
                        context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} ابطال شده است امکان تایید وجود ندارد"), header.Serial));
                }
            });
        }
    }
}
