/*
 * Deletes each listed forecast and then the documents it raised. For every code it reads the
 * forecast, deletes it, logs the deletion and adds a success message. It then sends
 * DeleteFactorCommand with the forecast's fiscal year for each of the supply, waste and production
 * serials that is set. All messages are joined with "<br />" and returned with true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

internal sealed class DeleteForecastCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate
) : IRequestHandler<DeleteForecastCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(
        DeleteForecastCommand request,
        CancellationToken cancellationToken
    )
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        List<string> messages = [];

        foreach (var code in request.Codes)
        {
            // The forecast is read before it is deleted so that its document serials and fiscal
            // year are still at hand afterwards.
            var forecast = await unitOfWork.ForecastRepository.GetAsync(code);

            await unitOfWork.ForecastRepository.DeleteAsync(code);
            // The log entry uses action "Del" with the forecast code as text in its third
            // argument.
            await unitOfWork.ForecastRepository.InsertLogAsync(
                _translate.GetValue("حذف کارت پیش بینی تولید"),
                "Del",
                code.ToString()
            );
            messages.Add(
                _translate.GetValue("کارت پیش بینی تولید با موفقیت حذف شد")
            );

            // A null serial means no such document was recorded for the forecast, so nothing is
            // sent for it. For example, a forecast with only a production serial adds two
            // messages: the success text and the production response.
            if (forecast.SuppliesDocumentSerial != null)
            {
                var suppliesResponse = await _mediator.Send(
                    new DeleteFactorCommand()
                    {
                        Serials = [forecast.SuppliesDocumentSerial.Value],
                        FiscalYear = forecast.FiscalYear,
                    }
                );
                messages.Add(suppliesResponse.Message);
            }

            if (forecast.WastesDocumentSerial != null)
            {
                var wastesResponse = await _mediator.Send(
                    new DeleteFactorCommand()
                    {
                        Serials = [forecast.WastesDocumentSerial.Value],
                        FiscalYear = forecast.FiscalYear,
                    }
                );
                messages.Add(wastesResponse.Message);
            }

            if (forecast.ProductionDocumentSerial != null)
            {
                var productionResponse = await _mediator.Send(
                    new DeleteFactorCommand()
                    {
                        Serials = [forecast.ProductionDocumentSerial.Value],
                        FiscalYear = forecast.FiscalYear,
                    }
                );
                messages.Add(productionResponse.Message);
            }
        }

        return new()
        {
            Data = true,
            Message = messages.Join("<br />"),
        };
    }
}
