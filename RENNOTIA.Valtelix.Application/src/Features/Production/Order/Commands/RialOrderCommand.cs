/*
 * Recalculates item prices for everything recorded on a production order's linked documents. Each
 * link yields a document serial and fiscal year, and the base factor repository lists that
 * document's item codes. An UpdateRialCommand is then sent through MediatR for each code, one at a
 * time. A log entry and a success response follow once all sends finish.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Rial.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class RialOrderCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}

internal sealed class RialOrderCommandHandler : IRequestHandler<RialOrderCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator ;
    private readonly ITranslate _translate;
    public RialOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(RialOrderCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.OrderRepository.GetDocumentLinksAsync(request.Serial);
        foreach (var item in result)
        {

            // Each document is read in its own fiscal year taken from the link, not in a year from
            // the login. Codes are not merged across documents, so two linked documents with 3 and
            // 2 codes give 5 sends, and a code found in both is sent twice.
            var itemCodes = await unitOfWork.BaseFactorRepository.GetItemCodesAsync(item.DocumentSerial, item.DocumentFiscalYear);
            foreach (var itemCode in itemCodes)
            {
                var rialCommand = new UpdateRialCommand() { ItemCode = itemCode };
                await _mediator.Send(rialCommand);
            }
        }

        // With no linked documents nothing is sent, but the log is still written and success is
        // returned.
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("محاسبه قیمت تمام شده کارت تولید"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("محاسبه قیمت تمام شده کارت تولید با موفقیت انجام شد")
        };
    }
}
