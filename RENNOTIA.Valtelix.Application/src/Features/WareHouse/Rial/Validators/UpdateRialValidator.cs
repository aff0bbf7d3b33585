/*
 * Checks a cost-assignment command before it runs by loading the factor header for its item code.
 * A missing header adds a failure and stops further checks. For a production document, a failure
 * is also added when the order repository finds no warehouse document linked to the header's
 * serial and fiscal year. Each message is passed through the translator and formatted with the
 * item code or the factor serial.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Rial.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Rial.Validators;
public class UpdateRialValidator : AbstractValidator<UpdateRialCommand>
{
    public UpdateRialValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var factor = await unitOfWork.BaseFactorRepository.GetHeaderByItemCode(command.ItemCode);
            if (factor is null)
            {
                context.AddFailure(string.Format(translate.GetValue("اسناد انبار تا قبل از کد ریز {0} با موفقیت ریالی شد. کد ریز {0} با خطا مواجه گردید. فاکتور وجود ندارد"), command.ItemCode));
                return;
            }
            if (factor.DocumentTypeParentCode == (int)Enums.WareHouse.DocumentTypeParent.Production)
            {
                if ((await unitOfWork.OrderRepository.HasLinkWareHouseDocumentAsync(factor.Serial, factor.FiscalYear)).Not())
                    context.AddFailure(string.Format(translate.GetValue("اسناد انبار تا قبل از سریال فاکتور {0} با موفقیت ریالی شد. سریال فاکتور {0} با خطا مواجه گردید. کد متناظر با اعلامیه تولید وجود ندارد"), factor.Serial));
            }
        });
    }
}
