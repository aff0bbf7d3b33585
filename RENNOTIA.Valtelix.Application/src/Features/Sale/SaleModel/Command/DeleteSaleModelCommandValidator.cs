/*
 * Decides whether a sale model can be deleted. The code must be positive, and one async rule then
 * checks, in order, that the model exists, is not used in sale invoices, and is not referenced in
 * other tables. The rule stops at the first failure, so at most one of these messages is reported
 * and the later repository calls are skipped. Messages are Persian text keys passed through
 * translate.GetValue.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using FluentValidation;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

public sealed class DeleteSaleModelCommandValidator : AbstractValidator<DeleteSaleModelCommand>
{
    public DeleteSaleModelCommandValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد مدل فروش وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                var saleModel = await unitOfWork.SaleModelRepository.GetSaleModelAsync(c.Code);

                if (saleModel == null)
                {
                    context.AddFailure(translate.GetValue("مدل فروش وجود ندارد"));
                    return;
                }

                // The invoice check runs before the broader IsUsedAsync check, so a model used in
                // invoices gets the invoice-specific message.
                var usedInFactor = await unitOfWork.SaleModelRepository.IsUsedInFactorAsync(c.Code);
                if (usedInFactor)
                {
                    context.AddFailure(translate.GetValue("مدل فروش در اسناد فروش (فاکتور) استفاده شده و امکان حذف وجود ندارد"));
                    return;
                }

                var usedInOtherTables = await unitOfWork.SaleModelRepository.IsUsedAsync(c.Code);
                if (usedInOtherTables)
                {
                    context.AddFailure(translate.GetValue("مدل فروش در جداول دیگر استفاده شده و امکان حذف وجود ندارد"));
                    return;
                }
            });
    }
}
