/*
 * Validates removal of a store document linked to a production card. Both serials must be
 * non-empty. An async rule then searches the card's document links for one with the given document
 * serial, the command's type and the current fiscal year from the login token. If none is found,
 * it fails with an invalid-serial message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validation در مورد اعتبار داده های پارامتر های حذف سند کارت تولید
/// </summary>
public class DeleteOrderDocumentValidator : AbstractValidator<DeleteOrderDocumentCommand>
{
    public DeleteOrderDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        RuleFor(c => c.OrderSerial).
            NotEmpty().
            WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c.DocumentSerial).
            NotEmpty().
            WithMessage(translate.GetValue("سریال سند انبار وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                //بررسی اینکه سند و سفارش به درستی به هم مرتبط هستند
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                // ToShort gives the year in the form compared with DocumentFiscalYear, so a link
                // from any other year does not count even when serial and type match.
                var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
                // command.Type is cast to byte to match the link's Type, and all three conditions
                // must hold on the same link.
                var item = (await unitOfWork.OrderRepository.GetDocumentLinksAsync(command.OrderSerial))
                    .FirstOrDefault(x => x.DocumentSerial == command.DocumentSerial &&
                                        x.Type == (byte)command.Type && x.DocumentFiscalYear == fiscalYear);
                if (item is null)
                    context.AddFailure(translate.GetValue("سریال سند وارد شده معتبر نیست"));
            });
    }
}
#endregion
