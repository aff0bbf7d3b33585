/*
 * Sends an UpdateRialCommand for every item in all documents linked to a production order. For
 * each link it fetches item codes from the base factor repository, using the link's document
 * serial and fiscal year, and sends one command per code through MediatR. Each command is awaited
 * in turn. Afterwards it logs against the order and returns Data true.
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
    private IUnitOfWorkContext _unitOfWorkContext; private IMediator _mediator; private ITranslate _translate;
    public RialOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext; this._mediator = mediator; this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(RialOrderCommand request, CancellationToken cancellationToken)
    {
        var uof = _unitOfWorkContext.GetUnitOfWork();

        var links = await uof.OrderRepository.GetDocumentLinksAsync(request.Serial);
        foreach (var link in links)
        {
            // Each link supplies its own fiscal year, so documents from different years are looked
            // up with their own year.
            var code = await uof.BaseFactorRepository.GetItemCodesAsync(link.DocumentSerial, link.DocumentFiscalYear);
            foreach (var item in code)
                await _mediator.Send(new UpdateRialCommand() { ItemCode = item });
        }

        await uof.OrderRepository.InsertLogAsync(_translate.GetValue("محاسبه قیمت تمام شده کارت تولید"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("محاسبه قیمت تمام شده کارت تولید با موفقیت انجام شد") };
    }
}
