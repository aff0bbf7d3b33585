/*
 * Checks a request to unlink a warehouse document from a production card. Both serials must be
 * present. The card's document links must also contain one that matches the document serial, the
 * command's type and the fiscal year of the current login. If none matches, one failure reports
 * that the document serial is invalid.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using RENNOTIA.Shared.Common.Exceptions;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class DeleteOrderDocumentValidator : AbstractValidator<DeleteOrderDocumentCommand>
{
    public DeleteOrderDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        RuleFor(c => c.OrderSerial).NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c.DocumentSerial).NotEmpty()
            .WithMessage(translate.GetValue("سریال سند انبار وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The year comes from the login rather than the command, so a document from another
            // fiscal year is treated as not found.
            var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
            // The command's Type enum is compared through its byte value, because links store the
            // type as a byte.
            var document = (await unitOfWork.OrderRepository.GetDocumentLinksAsync(command.OrderSerial)).FirstOrDefault(x => x.DocumentSerial == command.DocumentSerial && x.Type == (byte)command.Type && x.DocumentFiscalYear == fiscalYear);
            if (document is null)
            {
                context.AddFailure(translate.GetValue("سریال سند وارد شده معتبر نیست"));
                return;
            }
        });
    }
}
