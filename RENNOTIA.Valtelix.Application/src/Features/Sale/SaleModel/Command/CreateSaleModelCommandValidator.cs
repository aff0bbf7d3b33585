/*
 * Validates a sale-model creation request: the name must be non-empty and at most 150 characters,
 * and the document type code must be positive. Each failure carries a translated message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

public sealed class CreateSaleModelCommandValidator : AbstractValidator<CreateSaleModelCommand>
{
    public CreateSaleModelCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان مدل فروش وارد نشده است"))
            .MaximumLength(150).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان مدل فروش بیش از حد مجاز است"));
        // A DocumentTypeCode of 0, the default for an unset int, fails this rule.
        RuleFor(c => c.DocumentTypeCode).GreaterThan(0).WithMessage(translate.GetValue("نوع سند فروش انتخاب نشده است"));
    }
}
