/*
 * Turns a shop receipt into a treasury document. Each receipt item becomes one document line that
 * moves money from a correspondent to either a cash desk or a bank destination, with names,
 * subsidiary codes and detail codes looked up through the unit of work. Lines are built in item
 * order, and creation is then passed to CreateTrsDocumentCommand through MediatR, tagged with the
 * shop issuer module and the request's subsystem. That command's response is returned unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands;

public class CreateShopReceiptCommand : ShopReceiptParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Passed through as the document's SubSystem, next to the fixed shop issuer module.
    /// </summary>
    public ShopSystemType SubSystem { get; set; }
}

internal sealed class CreateShopReceiptCommandHandler : IRequestHandler<CreateShopReceiptCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;

    public CreateShopReceiptCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateShopReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var documentItems = new List<TreasuryDocumentItemCommandDto>();

        foreach (var item in request.Items)
        {


            var from = new AssignorCommandDto();
            var to = new AssignorCommandDto();


            // Fetched once per item; its subsidiary account code becomes the from side's
            // subsidiary code in both the cash branch and the bank branch.
            var cashFlow = await unitOfWork.CashFlowRepository.GetAsync(item.CashFlowCode);

            // Cash and bank are checked separately. If both are set, the bank branch runs second
            // and overwrites every from and to field it assigns. If neither is set, the line
            // carries empty assignors.
            if (item.Cash != null)
            {
                // A missing correspondent or cash desk does not stop the receipt; the name stays
                // null and the codes fall back to their defaults.
                var cashCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.FromCorrespondentCode);
                from.Type = AssignorType.Corresponded;
                from.Code = item.Cash.FromCorrespondentCode;
                from.Name = cashCorrespondent?.Name;
                from.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? default;

                var cashDest = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.ToCashDeskCode);
                to.Type = AssignorType.CashDesk;
                to.Code = item.Cash.ToCashDeskCode;
                to.Name = cashDest?.Name;
                to.SubsidiaryCode = cashDest?.CashSubsidiaryAccountCode ?? default;
                to.DetailCode = cashDest?.DetailAccountCode;

            }

            if (item.Bank != null)
            {

                var bankCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.FromCorrespondentCode);
                from.Type = AssignorType.Corresponded;
                from.Code = item.Bank.FromCorrespondentCode;
                from.Name = bankCorrespondent?.Name;
                from.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? default;

                var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.ToBankAccountCode);
                BankAccountDto? detailAccount = null;
                string? name = bankAccount?.Name;
                // The bank code is first tried as a bank account. When no account matches, it is
                // treated as a POS code, and that POS's linked bank account supplies the fallback
                // codes.
                if (bankAccount == null)
                {
                    var pos = await unitOfWork.PosRepository.GetAsync(item.Bank.ToBankAccountCode);
                    detailAccount = await unitOfWork.BankAccountRepository.GetAsync(pos?.BankAccountCode ?? default);
                    name = pos?.Name;
                    // A POS with a positive floating-cheque subsidiary code uses that code.
                    // Otherwise, for example when it is null or 0, the linked bank account's cash
                    // subsidiary code is used, or default if that account is missing too.
                    to.SubsidiaryCode = pos?.FloatingChequeSubsidiaryAccountCode is > 0 ? pos.FloatingChequeSubsidiaryAccountCode.Value : detailAccount?.CashSubsidiaryAccountCode ?? default;
                }
                else
                {
                    to.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? default;
                }

                to.Type = AssignorType.BankAccount;
                to.Code = item.Bank.ToBankAccountCode;
                to.Name = name;
                // The detail code comes from whichever account was resolved: the direct bank
                // account, or else the POS's linked one.
                to.DetailCode = (bankAccount ?? detailAccount)?.DetailAccountCode;

            }


            documentItems.Add(new TreasuryDocumentItemCommandDto
            {
                From = from,
                To = to,
                TrsOperationType = TrsOperationType.Financial,
                Amount = item.Amount,
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyRate = item.CurrencyRate,
                Summary = item.Summary,
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate,
                CashFlowCode = item.CashFlowCode,

            });
        }


        // The items are only assembled here; creating the document and building its response are
        // left entirely to the CreateTrsDocumentCommand handler.
        return await _mediator.Send(new CreateTrsDocumentCommand
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = documentItems,
            IssuerSystem = SystemModule.Shop,
            SubSystem = request.SubSystem
        }, cancellationToken);
    }
}
