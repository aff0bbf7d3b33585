/*
 * Checks a product delete command before it runs. The id list must not be empty, and each id is
 * then checked one by one against the repositories. An id fails if it contains a hyphen, if no
 * product code is found for it, or if the product is linked to a factor document or to a warehouse
 * handling count.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Validators;

public class DeleteProductValidator : AbstractValidator<DeleteProductCommand>
{
    public DeleteProductValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Ids)
            .NotEmpty().WithMessage(translate.ProductIdNotEntered);

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // Failures are collected rather than returned early, so one id can report several
            // errors and later ids are still checked.
            foreach (string productId in command.Ids)
            {
                if (productId.Contains('-'))
                    context.AddFailure(string.Format(translate.GetValue("امکان حذف ویژگی برای کالا با شناسه {0} وجود ندارد"), productId));

                var productCode = await unitOfWork.ProductRepository.GetProductCodeAsync(productId);
                // A code of zero or less means not found, and the link checks below still run with
                // that code.
                if (productCode <= 0)
                    context.AddFailure(string.Format(translate.GetValue("کالا با شناسه {0} یافت نشد"), productId));

                if (await unitOfWork.BaseFactorRepository.HasLinkProductAsync(productCode))
                    context.AddFailure(string.Format(translate.GetValue("کالا با شناسه {0} دارای سند می باشد. امکان حذف وجود ندارد"), productId));

                if (await unitOfWork.WareHouseHandlingRepository.HasLinkProductAsync(productCode))
                    context.AddFailure(string.Format(translate.GetValue("کالا با شناسه {0} در شمارش تگ استفاده شده، امکان حذف وجود ندارد"), productId));
            }
        });
    }
}
