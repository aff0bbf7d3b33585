/*
 * Checks a request to delete the accounting documents of production cards. The serials must be
 * given, and looking them up with the flag set to true must return at least one card. Otherwise,
 * one failure says the cards have no accounting document.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class DeleteOrderAccDocumentValidator : AbstractValidator<DeleteOrderAccDocumentCommand>
{
    public DeleteOrderAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Serials).NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The true flag is the counterpart of the false used when creating, so this finds the
            // cards already carrying a document.
            var order = await unitOfWork.OrderRepository.GetLitesAsync(command.Serials, true);
            if (order.Any().Not())
                context.AddFailure(translate.GetValue("کارت های تولید دارای سند حسابداری نمی باشند"));
        });
    }
}
