/*
 * Removes the consumed-materials document linked to a production forecast card. The handler loads
 * the forecast by code. Only when the forecast has a SuppliesDocumentSerial does it clear that
 * link for the current fiscal year, send a DeleteFactorCommand for the serial through MediatR, and
 * log an "Edit" entry. A forecast with no linked document still gets a true result, so repeating
 * the command changes nothing further.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class DeleteForecastSuppliesDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteForecastSuppliesDocumentCommandHandler : IRequestHandler<DeleteForecastSuppliesDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public DeleteForecastSuppliesDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator,
        ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    
    public async Task<BaseCommandResponse<bool>> Handle(DeleteForecastSuppliesDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Taken from the login's CurrentYear; the same year is used to unlink the document and to
        // delete it.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var forecast = await unitOfWork.ForecastRepository.GetAsync(request.Code);

        // The serial is read from the forecast loaded before the link is cleared, so it is still
        // at hand for the delete after the link is set to null.
        if (forecast.SuppliesDocumentSerial != null)
        {
            //unlink factor document 
            await unitOfWork.ForecastRepository.UpdateSupplyDocumentSerial(request.Code, fiscalYear, null);

            //delete factor document
            await _mediator.Send(new DeleteFactorCommand
                {FiscalYear = fiscalYear, Serials = new List<long> {forecast.SuppliesDocumentSerial.Value}});

            // Logged as an edit of the forecast card, keyed by its code, and only when a document
            // was actually removed.
            await unitOfWork.ForecastRepository.InsertLogAsync(_translate.GetValue("حذف سند مواد مصرفی کارت پیش بینی تولید"),
                "Edit", request.Code.ToString());
        }

        return new BaseCommandResponse<bool>
            {Data = true, Message = _translate.GetValue("سند مواد مصرفی کارت پیش بینی تولید با موفقیت حذف شد")};
    }
}
