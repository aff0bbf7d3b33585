/*
 * Blocks deleting a production card while anything still depends on it. Besides requiring the
 * serial, four repository checks run in sequence: direct costs, supplies documents, waste
 * documents and production documents. Each one found adds its own message asking that it be
 * removed first. The checks do not stop at the first hit, so a card with costs and a supplies
 * document gets both messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using RENNOTIA.Shared.Common.Exceptions;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class DeleteOrderValidator : AbstractValidator<DeleteOrderCommand>
{
    public DeleteOrderValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Serial).NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The awaits run one after another, with no early return, so every dependency is
            // reported in one pass.
            if (await unitOfWork.OrderRepository.HasCostAsync(command.Serial))
                context.AddFailure(
                    translate.GetValue("کارت تولید دارای هزینه های مستقیم می باشد. ابتدا هزینه های مستقیم آن را حذف کنید"));

            if (await unitOfWork.OrderRepository.HasSuppliesDocumentAsync(command.Serial))
                context.AddFailure(
                    translate.GetValue("کارت تولید دارای سند مواد مصرفی می باشد. ابتدا سند مواد مصرفی آن را حذف کنید"));

            if (await unitOfWork.OrderRepository.HasWastesDocumentAsync(command.Serial))
                context.AddFailure(
                    translate.GetValue("کارت تولید دارای سند ضایعات می باشد. ابتدا سند ضایعات آن را حذف کنید"));

            if (await unitOfWork.OrderRepository.HasProductionDocumentAsync(command.Serial))
                context.AddFailure(
                    translate.GetValue("کارت تولید دارای سند اعلامیه می باشد. ابتدا سند اعلامیه تولید آن را حذف کنید"));
        });
    }
}
