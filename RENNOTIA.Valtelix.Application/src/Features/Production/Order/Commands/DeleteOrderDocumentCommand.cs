/*
 * Detaches a linked document from a production order and deletes that document. The handler picks
 * a translated document name from the request's type and removes the order-to-document link for
 * the current fiscal year. It then sends a DeleteFactorCommand through MediatR for the same serial
 * and year, and logs the deletion against the order. The link is removed first, and the log is
 * written only after both earlier awaits finish.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Production;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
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
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    public DeleteOrderDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // Any type other than Supplies or Wastes keeps this default label.
        var documentName = _translate.GetValue("اعلامیه تولید");
        if (request.Type == ProductionDocumentType.Supplies)
        {
            documentName = _translate.GetValue("مواد مصرفی");
        }
        if (request.Type == ProductionDocumentType.Wastes)
        {
            documentName = _translate.GetValue("ضایعات");
        }

        await unitOfWork.OrderRepository.DeleteDocumentLinkAsync(request.OrderSerial, request.DocumentSerial, fiscalYear);

        // Serials takes a collection, here holding just this document; the fiscal year is the same
        // one used to remove the link.
        var command = new DeleteFactorCommand() { FiscalYear = fiscalYear, Serials = [request.DocumentSerial] };
        await _mediator.Send(command);

        // Arguments are matched by index, not by position in the text: {0} takes DocumentSerial
        // and {1} the document name. For serial 57 of type Wastes, the translated template
        // receives 57 and the waste label.
        await unitOfWork.OrderRepository.InsertLogAsync(string.Format(_translate.GetValue("حذف سند {1} به سریال {0} کارت تولید"), request.DocumentSerial, documentName), "Edit", request.OrderSerial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(_translate.GetValue("سند {0} کارت تولید با موفقیت حذف شد"), documentName)
        };
    }
}
