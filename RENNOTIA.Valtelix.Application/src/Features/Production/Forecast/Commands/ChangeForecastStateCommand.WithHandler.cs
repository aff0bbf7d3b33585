/*
 * Handles a MediatR command that marks a set of forecast cards as certain or reverts them from
 * certain, writes an "Edit" log entry describing the change, and returns true with a translated
 * success message. The state update and the log insert both go through the same unit of work, in
 * that order.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class ChangeForecastStateCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// True sets the listed forecasts to certain; false takes them back from certain and selects
    /// the other log label.
    /// </summary>
    public bool IsCertained { get; set; }

    public IEnumerable<long>? Codes { get; set; }
}

internal sealed class ChangeForecastStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<ChangeForecastStateCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ChangeForecastStateCommand request, CancellationToken cancellationToken)
    {
        // به روزرسانی وضعیت و درج لاگ
        var uow = unitOfWorkContext.GetUnitOfWork();
        await uow.ForecastRepository.UpdateCertainedStateAsync(request.IsCertained, request.Codes);
        // The log text is the translated label followed directly by the codes joined with commas,
        // with no separator in between, so codes 5 and 7 give the label then "5,7".
        await uow.ForecastRepository.InsertLogAsync((request.IsCertained ? translate.GetValue("تغییر وضعیت به قطعی") : translate.GetValue("برگشت از قطعی")) + request.Codes.Join(","), "Edit");

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تغییر وضعیت کارت پیش بینی تولید با موفقیت انجام شد")
        };
    }
}
