/*
 * Assigns accounting accounts to the items of an existing capital document. The handler loads the
 * stored document and rebuilds a domain CapitalDocument from its header. It then re-adds each
 * requested item with its stored amount, summary and tracking data but with the account given in
 * the request, and passes the result to UpdateAccountAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class SetAccountCapitalDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
    public IEnumerable<SetAccountCapitalDocumentItemParamDto> Items { get; set; }
}

internal sealed class SetAccountCapitalDocumentCommandHandler : IRequestHandler<SetAccountCapitalDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SetAccountCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SetAccountCapitalDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var capitalDocumentDto = await unitOfWork.CapitalDocumentRepository.GetAsync(request.Serial);

        // Header fields, including fiscal year and issuer, are copied from the stored document,
        // not from the current login. The last constructor argument is passed as null here.
        var editItem = new RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate.CapitalDocument(capitalDocumentDto.CapitalistCode, capitalDocumentDto.Date, capitalDocumentDto.Summary, capitalDocumentDto.FiscalYear, capitalDocumentDto.IssuerUserCode, request.Serial, null);
        // Only items named in the request are added. For example, with stored items 1 and 2 and a
        // request for item 2 with subsidiary account 501, editItem holds item 2 alone, with its
        // stored amount and account 501.
        foreach (var item in request.Items)
        {
            var itemDto = capitalDocumentDto.Items.FirstOrDefault(x => x.Code == item.Code);
            editItem.AddItem(itemDto.Amount.ToLong(-1), itemDto.Summary, itemDto.TrackingCode, itemDto.TrackingDate, new Account(item.SubsidiaryAccountCode, item.DetailAccountCode, item.CostCenterAccountCode, item.ProjectAccountCode), item.Code);
        }

        await unitOfWork.CapitalDocumentRepository.UpdateAccountAsync(editItem);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("سند تنخواه با موفقیت تعیین حساب شد")
        };
    }
}
