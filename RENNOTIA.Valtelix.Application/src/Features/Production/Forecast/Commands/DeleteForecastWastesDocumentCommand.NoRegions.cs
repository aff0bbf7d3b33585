/*
 * Removes the wastes document linked to a production forecast card. The handler loads the forecast
 * and acts only if WastesDocumentSerial is set. It then clears the link for the login's fiscal
 * year, deletes the document through a DeleteFactorCommand sent with MediatR, and logs an "Edit"
 * entry. Without a linked document, it skips all three steps and still answers true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class DeleteForecastWastesDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteForecastWastesDocumentCommandHandler : IRequestHandler<DeleteForecastWastesDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public DeleteForecastWastesDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator,
        ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    
    public async Task<BaseCommandResponse<bool>> Handle(DeleteForecastWastesDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The login's CurrentYear converted with ToShort; both the unlink and the delete must use
        // this same year.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var forecast = await unitOfWork.ForecastRepository.GetAsync(request.Code);

        // The forecast was read before unlinking, so its serial stays available for the delete
        // once the stored link is null.
        if (forecast.WastesDocumentSerial != null)
        {
            //unlink factor document 
            await unitOfWork.ForecastRepository.UpdateWasteDocumentSerial(request.Code, fiscalYear, null);

            //delete factor document
            await _mediator.Send(new DeleteFactorCommand
                {FiscalYear = fiscalYear, Serials = new List<long> {forecast.WastesDocumentSerial.Value}});

            // The log is keyed by the forecast code, not the document serial, and is written only
            // when a document existed.
            await unitOfWork.ForecastRepository.InsertLogAsync(_translate.GetValue("حذف سند ضایعات کارت پیش بینی تولید"),
                "Edit", request.Code.ToString());
        }

        return new BaseCommandResponse<bool>
            {Data = true, Message = _translate.GetValue("سند ضایعات کارت پیش بینی تولید با موفقیت حذف شد")};
    }
}
