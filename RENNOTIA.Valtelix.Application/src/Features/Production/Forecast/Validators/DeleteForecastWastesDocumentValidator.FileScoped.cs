/*
 * Allows deleting a forecast's wastes document only when Code is given, the forecast exists, it
 * has a WastesDocumentSerial and it is not certained. The last three conditions come from one
 * ForecastRepository lookup through the current unit of work, and each condition that fails adds
 * its own failure message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Validators;

public class DeleteForecastWastesDocumentValidator : AbstractValidator<DeleteForecastWastesDocumentCommand>
{
    public DeleteForecastWastesDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد کارت پیش بینی وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var forecast = await unitOfWorkContext.GetUnitOfWork().ForecastRepository.GetAsync(command.Code);
            // Returning here keeps the later checks from reading properties of a null forecast.
            if (forecast == null)
            {
                context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} وجود ندارد "), command.Code));
                return;
            }

            // There is no early return after this failure, so a forecast that has no wastes
            // document and is also certained reports both failures.
            if (!forecast.WastesDocumentSerial.HasValue)
            {
                context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} دارای سند ضایعات نمی باشد "), command.Code));
            }

            if (forecast.IsCertained)
            {
                context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} قطعی شده امکان حذف سند ضایعات آن وجود ندارد"), command.Code));
            }

            return;
        });
    }
}
