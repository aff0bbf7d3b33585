/*
 * Validates deletion of a production card. The serial must be given, and an async rule refuses
 * deletion while the card still has direct costs, a consumed-materials document, a waste document
 * or a production announcement document. The four checks go through the order repository one after
 * another on a single unit of work. Each adds its own message telling the user which item to
 * delete first.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validation در مورد اعتبار داده های پارامتر های حذف کارت تولید
/// </summary>
public class DeleteOrderValidator : AbstractValidator<DeleteOrderCommand>
{
    public DeleteOrderValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Serial)
            .NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));
        // No check returns early, so every dependency still present is reported in one response;
        // for example, a card with costs and a waste document gets two failures.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                // بررسی هزینه های مستقیم کارت تولید
                if (await unitOfWork.OrderRepository
                        .HasCostAsync(command.Serial))
                    context.AddFailure(translate.GetValue("کارت تولید دارای هزینه های مستقیم می باشد. ابتدا هزینه های مستقیم آن را حذف کنید"));

                // بررسی مواد مصرفی کارت تولید
                if (await unitOfWork.OrderRepository
                    .HasSuppliesDocumentAsync(command.Serial))
                    context.AddFailure(translate.GetValue("کارت تولید دارای سند مواد مصرفی می باشد. ابتدا سند مواد مصرفی آن را حذف کنید"));

                // بررسی ضایعات کارت تولید
                if (await unitOfWork.OrderRepository
                    .HasWastesDocumentAsync(command.Serial))
                    context.AddFailure(translate.GetValue("کارت تولید دارای سند ضایعات می باشد. ابتدا سند ضایعات آن را حذف کنید"));
                // بررسی اعلامیه کارت تولید
                if (await unitOfWork.OrderRepository
                    .HasProductionDocumentAsync(command.Serial))
                    context.AddFailure(translate.GetValue("کارت تولید دارای سند اعلامیه می باشد. ابتدا سند اعلامیه تولید آن را حذف کنید"));
            });
    }
}
#endregion
