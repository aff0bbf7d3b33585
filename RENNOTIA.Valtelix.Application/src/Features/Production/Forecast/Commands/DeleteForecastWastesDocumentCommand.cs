/*
 * Removes only the wastes document of one forecast card and leaves the card in place. The forecast
 * is loaded, and when a wastes serial is recorded, that serial is cleared on the forecast, the
 * document is deleted through DeleteFactorCommand and an Edit log entry is written. The fiscal
 * year for both the serial update and the delete is the logged-in user's current year. The
 * response is always Data true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

/// <summary>
/// Request naming the forecast card whose wastes document is removed.
/// </summary>
public class DeleteForecastWastesDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteForecastWastesDocumentCommandHandler : IRequestHandler<DeleteForecastWastesDocumentCommand,
    BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    /// <summary>
    /// Gives the login's current year, which is used for clearing the serial and for the factor
    /// delete.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    #endregion

    #region Ctors

    public DeleteForecastWastesDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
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
    /// The order is clear the serial, delete the document, then log. A forecast with no wastes
    /// serial passes through with no changes.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(DeleteForecastWastesDocumentCommand request,
                                                        CancellationToken cancellationToken)
    {
        #region get unit of work

        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion

        #region get fiscal year

        // This year is taken from the login token, not from the forecast, and is narrowed to
        // short.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        #endregion

        #region delete document

        //get forecast
        var forecast = await unitOfWork.ForecastRepository.GetAsync(request.Code);

        //delete wastes document
        if (forecast.WastesDocumentSerial != null)
        {
            //update wastes document serial in forecast table
            await unitOfWork.ForecastRepository
                            .UpdateWasteDocumentSerial(request.Code, fiscalYear, null);
            // The document deleted is the one whose serial was read from the loaded forecast,
            // after the stored serial has been set to null.
            await _mediator.Send(new DeleteFactorCommand
                                 {
                                     Serials =
                                         new List<long>
                                             { forecast.WastesDocumentSerial.Value },
                                     FiscalYear = fiscalYear
                                 });
            // The removal is logged as an Edit of the forecast card, keyed by the forecast code as
            // text.
            await unitOfWork.ForecastRepository
                            .InsertLogAsync(_translate.GetValue("حذف سند ضایعات کارت پیش بینی تولید"), "Edit",
                                            request.Code.ToString());
        }

        #endregion

        #region output

        // The success message is returned even when no wastes document was recorded on the card.
        return new BaseCommandResponse<bool>
               {
                   Data = true,
                   Message = _translate.GetValue("سند ضایعات کارت پیش بینی تولید با موفقیت حذف شد")
               };

        #endregion
    }

    #endregion
}
