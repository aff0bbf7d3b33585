/*
 * Assigns accounting accounts to the items of a stored capital document. The handler loads the
 * document by serial and builds a new CapitalDocument aggregate from its header. For each
 * requested item, it copies amount, summary and tracking data from the stored item with the same
 * code, and attaches an Account built from the request's four account codes. The rebuilt aggregate
 * then goes to UpdateAccountAsync.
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

internal sealed class SetAccountCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<SetAccountCapitalDocumentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(SetAccountCapitalDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var doc = await unitOfWork.CapitalDocumentRepository.GetAsync(request.Serial);
        // Capitalist, date, summary, fiscal year and issuer come from the stored document rather
        // than the request, so only the accounts can change through this command.
        var document = new Domain.Entities.Treasury.CapitalDocumentAggregate.CapitalDocument(doc.CapitalistCode,
            doc.Date, doc.Summary, doc.FiscalYear, doc.IssuerUserCode, request.Serial);

        foreach (var item in request.Items)
        {
            var account = new Account(item.SubsidiaryAccountCode, item.DetailAccountCode,
                item.CostCenterAccountCode, item.ProjectAccountCode);

            // Only the items named in the request are added to the rebuilt aggregate, in request
            // order. Their amounts and tracking data are reused from the stored items.
            var i = doc.Items.FirstOrDefault(x => x.Code == item.Code);

            document.AddItem(i.Amount.ToLong(), i.Summary, i.TrackingCode, i.TrackingDate,
                account, item.Code);
        }

        await unitOfWork.CapitalDocumentRepository.UpdateAccountAsync(document);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("سند تنخواه با موفقیت تعیین حساب شد")
        };
    }
}
