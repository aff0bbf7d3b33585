using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validation در مورد اعتبار داده های پارامتر های حذف هزینه کارت تولید
/// </summary>
public class DeleteOrderCostValidator : AbstractValidator<DeleteOrderCostCommand>
{
    /// <summary>
    /// Both the order serial and the cost code must be given; no lookup is done here.
    /// </summary>
    public DeleteOrderCostValidator(ITranslate translate)
    {
        RuleFor(c => c.OrderSerial).
            NotEmpty().
            WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        // NotEmpty also rejects a default value, so a zero code fails.
        RuleFor(c => c.Code).
            NotEmpty().
            WithMessage(translate.GetValue("کد هزینه وارد نشده است"));

    }
}
#endregion
