/*
 * Deletes production forecast cards by code, together with the supplies, wastes and production
 * documents recorded on each card. For every code the forecast is loaded, and codes with no
 * forecast are skipped without a message. Otherwise the forecast row is deleted, a log entry
 * tagged Del is written, and each non-null document serial is sent to DeleteFactorCommand under
 * the forecast's own fiscal year. Messages from every step are joined into one response whose Data
 * is true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

/// <summary>
/// Request listing the forecast codes to delete. Codes must not be null, because the handler
/// enumerates it directly. An empty list deletes nothing and still returns Data true.
/// </summary>
public class DeleteForecastCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }
}

/// <summary>
/// Each code is handled in turn through one unit of work, and the messages of all codes are
/// collected into a single list.
/// </summary>
internal sealed class DeleteForecastCommandHandler : IRequestHandler<DeleteForecastCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;

    #endregion

    #region Ctors

    public DeleteForecastCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                        IMediator mediator,
                                        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<bool>> Handle(DeleteForecastCommand request,
                                                        CancellationToken cancellationToken)
    {
        #region get unit of work

        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion

        #region delete forecast

        var messages = new List<string>();
        foreach (long code in request.Codes)
        {
            #region Get forecast

            // The forecast is read before it is deleted, so its three document serials and its
            // fiscal year stay available after the row is gone.
            var forecast = await unitOfWork.ForecastRepository.GetAsync(code);
            if (forecast == null)
                continue;

            #endregion

            #region Delete forecast

            // The delete is followed by a log entry with action Del, keyed by the forecast code as
            // text, and by a translated success message for this card.
            await unitOfWork.ForecastRepository.DeleteAsync(code);
            await unitOfWork.ForecastRepository.InsertLogAsync(_translate.GetValue("حذف کارت پیش بینی تولید"), "Del",
                                                               code.ToString());
            messages.Add(_translate.GetValue("کارت پیش بینی تولید با موفقیت حذف شد"));

            #endregion

            #region delete document

            //delete supplies document
            if (forecast.SuppliesDocumentSerial != null)
            {
                // A document is deleted only when its serial is recorded, one DeleteFactorCommand
                // per serial. The fiscal year is the one stored on the forecast, not the login
                // year, so documents from another year are still found.
                var suppliesDeleteResult =
                    await _mediator.Send(new DeleteFactorCommand
                                         {
                                             Serials =
                                                 new List<long>
                                                     { forecast.SuppliesDocumentSerial.Value },
                                             FiscalYear = forecast.FiscalYear
                                         });
                messages.Add(suppliesDeleteResult.Message!);
            }

            //delete wastes document
            if (forecast.WastesDocumentSerial != null)
            {
                // The wastes document follows the same rule: it is deleted only when a serial is
                // recorded, and under the forecast's fiscal year.
                var wastesDeleteResult =
                    await _mediator.Send(new DeleteFactorCommand
                                         {
                                             Serials =
                                                 new List<long>
                                                     { forecast.WastesDocumentSerial.Value },
                                             FiscalYear = forecast.FiscalYear
                                         });
                messages.Add(wastesDeleteResult.Message!);
            }

            //delete production document
            if (forecast.ProductionDocumentSerial != null)
            {
                // The production document is deleted last, again only when its serial exists.
                var productionDeleteResult =
                    await _mediator.Send(new DeleteFactorCommand
                                         {
                                             Serials =
                                                 new List<long>
                                                     { forecast.ProductionDocumentSerial.Value },
                                             FiscalYear = forecast.FiscalYear
                                         });
                messages.Add(productionDeleteResult.Message!);
            }

            #endregion
        }

        #endregion

        #region output

        // Data is true however many codes matched, including none.
        return new BaseCommandResponse<bool>
               {
                   Data = true,
                   Message = messages.Join("<br />")
               };

        #endregion
    }

    #endregion
}
