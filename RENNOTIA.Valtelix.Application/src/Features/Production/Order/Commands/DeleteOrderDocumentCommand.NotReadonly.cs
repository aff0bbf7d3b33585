/*
 * Detaches a warehouse document from a production order and deletes that document. The fiscal year
 * comes from the logged-in user's current year, not from the request. The handler removes the
 * order-document link, then sends a DeleteFactorCommand for the document serial in that same year.
 * Finally it logs against the order and returns a message naming the document kind.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums.Production;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class DeleteOrderDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long OrderSerial { get; set; }

    public long DocumentSerial { get; set; }

    public ProductionDocumentType Type { get; set; }
}

internal sealed class DeleteOrderDocumentCommandHandler : IRequestHandler<DeleteOrderDocumentCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private IMediator _mediator; private ITokenHelper _tokenHelper; private ITranslate _translate;
    public DeleteOrderDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._mediator = mediator;
        this._tokenHelper = tokenHelper;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderDocumentCommand request, CancellationToken cancellationToken)
    {
        var uof = _unitOfWorkContext.GetUnitOfWork();
        
        short ficalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // The document type picks the label. Supplies and Wastes have their own keys, and any
        // other ProductionDocumentType keeps the default set here.
        string documentName = _translate.GetValue("اعلامیه تولید");
        if (request.Type == ProductionDocumentType.Supplies)
            documentName = _translate.GetValue("مواد مصرفی");
        if (request.Type == ProductionDocumentType.Wastes)
            documentName = _translate.GetValue("ضایعات");

        // The link is removed before the factor delete is sent. Both steps use the same fiscal
        // year taken from the login info.
        await uof.OrderRepository.DeleteDocumentLinkAsync(request.OrderSerial, request.DocumentSerial, ficalYear);
                        
        // The response of DeleteFactorCommand is not read, so the log and the success message
        // below follow whatever it returns.
        await _mediator.Send(new DeleteFactorCommand() { FiscalYear = ficalYear, Serials = [request.DocumentSerial] });

        // {0} receives the document serial and {1} the document name, matching the order of the
        // format arguments.
        await uof.OrderRepository.InsertLogAsync(string.Format(_translate.GetValue("حذف سند {1} به سریال {0} کارت تولید"), request.DocumentSerial, documentName), "Edit", request.OrderSerial.ToString());

        return new BaseCommandResponse<bool>() { Data = true ,Message = string.Format(_translate.GetValue("سند {0} کارت تولید با موفقیت حذف شد"),documentName)};
    }
}
