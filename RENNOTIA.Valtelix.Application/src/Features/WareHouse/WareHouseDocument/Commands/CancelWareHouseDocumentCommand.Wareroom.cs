/*
 * Cancels a batch of warehouse documents in one fiscal year and removes what hangs off them.
 * Header data for the requested serials is read first. Each serial is then detached from any
 * handling record that refers to it as an additional or deduction document, and its shop-invoice
 * settlement is deleted through the mediator. The whole batch then has its settlements deleted and
 * is cancelled in the repository. Last, the linked treasury documents and accounting documents are
 * deleted through further mediator commands.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using FluentValidation;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

public class CancelWareHouseDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }
    public short FiscalYear { get; set; }
}


internal sealed class CancelWareHouseDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator, ITranslate translate) : IRequestHandler<CancelWareHouseDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(CancelWareHouseDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Headers are read before anything is unlinked or cancelled, so the treasury serials and
        // accounting numbers collected below come from the documents as they were before this
        // handler changed them.
        var headerItems = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(request.Serials, default, default, request.FiscalYear);
        var trsDocumentSerials = headerItems.Where(x => x.TrsDocumentSerial.HasValue).Select(x => x.TrsDocumentSerial.Value);
        // A header with a treasury serial goes only to treasury deletion, even if it also carries
        // an accounting number. The accounting number is used only when no treasury serial exists,
        // so each header feeds at most one of the two delete commands.
        var accDocumentNumbers = headerItems.Where(x => !x.TrsDocumentSerial.HasValue && x.AccDocumentNumber.HasValue).Select(x => x.AccDocumentNumber.Value);

        foreach (var serial in request.Serials)
        {
            var additionalCode = await unitOfWork.WareHouseHandlingRepository.GetCodeByAdditionalDocumentAsync(serial, request.FiscalYear);
            // A code of zero or less means no handling record points at this serial, so nothing is
            // unlinked.
            if (additionalCode > 0)
                await unitOfWork.WareHouseHandlingRepository.UnLinkAdditionalDocumentAsync(additionalCode, request.FiscalYear);
            var deductionCode = await unitOfWork.WareHouseHandlingRepository.GetCodeByDeductionDocumentAsync(serial, request.FiscalYear);
            if (deductionCode > 0)
                await unitOfWork.WareHouseHandlingRepository.UnLinkDeductionDocumentAsync(deductionCode, request.FiscalYear);
            await _mediator.Send(new DeleteShopInvoiceSettlementCommand { FiscalYear = request.FiscalYear, InvoiceSerial = serial }, cancellationToken);

        }

        await unitOfWork.WareHouseDocumentRepository.DeleteSettlementAsync(request.Serials, request.FiscalYear);
        await unitOfWork.WareHouseDocumentRepository.CancelAsync(request.Serials, request.FiscalYear);

        // Each delete command is sent only when at least one header links to that kind of
        // document, so a batch without links sends neither command.
        if (trsDocumentSerials.Any())
        {
            await _mediator.Send(new DeleteTrsDocumentCommand
            {
                RequesterSystem = SystemModule.Wareroom,
                Serials = trsDocumentSerials,
                FiscalYear = request.FiscalYear
            });
        }

        if (accDocumentNumbers.Any())
        {
            await _mediator.Send(new DeleteDocumentCommand
            {
                DeleteAttachment = true,
                Numbers = accDocumentNumbers,
                RequesterSystem = SystemModule.Wareroom,
                FiscalYear = request.FiscalYear
            });
        }

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = string.Format(_translate.GetValue("اسناد به سریال های {0} باطل شدند"), request.Serials.Join(","))
        };

    }
}
