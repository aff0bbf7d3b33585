/*
 * Removes only the supplies document of one forecast card and keeps the card itself. It loads the
 * forecast, and only when a supplies serial is recorded does it clear that serial on the forecast,
 * delete the document through DeleteFactorCommand and write an Edit log entry. The fiscal year
 * comes from the logged-in user's current year rather than from the forecast. The response is Data
 * true with a success message, including when no serial was recorded.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

/// <summary>
/// Request naming the forecast card whose supplies document is removed.
/// </summary>
public class DeleteForecastSuppliesDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteForecastSuppliesDocumentCommandHandler : IRequestHandler<
    DeleteForecastSuppliesDocumentCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    /// <summary>
    /// Gives the login's current year, which is used both to clear the stored serial and to delete
    /// the document.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    #endregion

    #region Ctors

    public DeleteForecastSuppliesDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                        IMediator mediator,
                                                        ITokenHelper tokenHelper,
                                                        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The steps run in a fixed order: clear the serial on the forecast, delete the document, then
    /// log. Nothing is changed when the forecast has no supplies serial.
    /// </summary>
    public async Task<BaseCommandResponse<bool>>
        Handle(DeleteForecastSuppliesDocumentCommand request, CancellationToken cancellationToken)
    {
        #region get unit of work

        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion

        #region get fiscal year

        // Because this is the login year, the supplies document is looked up under the year the
        // user is working in.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        #endregion

        #region delete document

        //get forecast
        var forecast = await unitOfWork.ForecastRepository.GetAsync(request.Code);

        //delete supplies document
        if (forecast.SuppliesDocumentSerial != null)
        {
            //update supplies document serial in forecast table
            await unitOfWork.ForecastRepository
                            .UpdateSupplyDocumentSerial(request.Code, fiscalYear, null);
            // The stored serial is cleared first, and then the document with the serial read from
            // the loaded forecast is deleted in the same fiscal year.
            await _mediator.Send(new DeleteFactorCommand
                                 {
                                     Serials =
                                         new List<long>
                                             { forecast.SuppliesDocumentSerial.Value },
                                     FiscalYear = fiscalYear
                                 });
            // The removal is logged as an Edit of the forecast card, keyed by its code.
            await unitOfWork.ForecastRepository
                            .InsertLogAsync(_translate.GetValue("حذف سند مواد مصرفی کارت پیش بینی تولید"), "Edit",
                                            request.Code.ToString());
        }

        #endregion

        #region output

        // The same success message is returned whether or not a supplies document existed.
        return new BaseCommandResponse<bool>
               {
                   Data = true,
                   Message = _translate.GetValue("سند مواد مصرفی کارت پیش بینی تولید با موفقیت حذف شد")
               };

        #endregion
    }

    #endregion
}
