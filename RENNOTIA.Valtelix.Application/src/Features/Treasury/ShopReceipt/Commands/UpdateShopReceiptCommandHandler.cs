/*
 * Updates the treasury receipt document behind a shop receipt by rebuilding all its items from the
 * request and sending one UpdateTrsDocumentCommand through MediatR, then returns that command's
 * response. Each item runs from the paying correspondent to the cash desk, bank account or POS
 * terminal that receives the money. Repositories are only read here, to resolve names and account
 * codes. The document is identified by the request's serial and number, and each item keeps its
 * Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands
{
    /// <summary>
    /// Uses the unit of work context for lookups and the mediator to hand off the actual update.
    /// </summary>
    internal sealed class UpdateShopReceiptCommandHandler : IRequestHandler<UpdateShopReceiptCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        public UpdateShopReceiptCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateShopReceiptCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            List<TreasuryDocumentItemCommandDto> trsItems = new();
            _ = (await unitOfWork.TreasuryDocumentRepository.GetAllItemsAsync(request.Serial)).Result;

            foreach (var item in request.Items)
            {
                var from = new AssignorCommandDto();
                var to = new AssignorCommandDto();
                var cashFlow = await unitOfWork.CashFlowRepository.GetAsync(item.CashFlowCode);
                
                // As in the payment handler, a bank part processed after a cash part overwrites
                // both assignors, and an item with neither keeps empty assignors.
                if (item.Cash is not null)
                {
                    var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.FromCorrespondentCode, false);
                    from.Type = AssignorType.Correspondent;
                    from.Code = item.Cash.FromCorrespondentCode;
                    from.Name = fromCorrespondent?.Name;
                    // The paying correspondent's subsidiary account is taken from the item's cash
                    // flow, or 0 if the cash flow has none.
                    from.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0; ;

                    var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.ToCashDeskCode);
                    to.Type = AssignorType.CashDesk;
                    to.Code = item.Cash.ToCashDeskCode;
                    to.Name = toCashDesk?.Name;
                    to.SubsidiaryCode = toCashDesk?.CashSubsidiaryAccountCode ?? 0;
                    to.DetailCode = toCashDesk?.DetailAccountCode;

                }

                if (item.Bank is not null)
                {
                    var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.FromCorrespondentCode, false);
                    from.Type = AssignorType.Correspondent;
                    from.Code = item.Bank.FromCorrespondentCode;
                    from.Name = fromCorrespondent?.Name;
                    from.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0; ;

                    string? tobankName;
                    var toBankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.ToBankAccountCode);
                    tobankName = toBankAccount?.Name;
                    // A code that matches no bank account is retried as a POS code. The POS's
                    // linked bank account then supplies the detail code, and 0 is used as the
                    // lookup code when no POS is found.
                    if (toBankAccount is null)
                    {
                        var pos = await unitOfWork.PosRepository.GetAsync(item.Bank.ToBankAccountCode);
                        toBankAccount = await unitOfWork.BankAccountRepository.GetAsync(pos?.BankAccountCode??0);
                        tobankName = pos?.Name;
                        // Prefers the POS's floating cheque subsidiary account when it is
                        // positive, otherwise the linked bank account's cash subsidiary account,
                        // or 0. For example, a POS with floating cheque code 0 and a bank account
                        // with cash code 5 gives 5.
                        if (pos?.FloatingChequeSubsidiaryAccountCode>0)
                            to.SubsidiaryCode=pos?.FloatingChequeSubsidiaryAccountCode??0;
                        else
                          to.SubsidiaryCode = toBankAccount?.CashSubsidiaryAccountCode ?? 0;
                    }
                    else
                    {
                        to.SubsidiaryCode = toBankAccount.CashSubsidiaryAccountCode;
                    }
                    


                    to.Type = AssignorType.BankAccount;
                    // The assignor code stays the code from the request even when it resolved to a
                    // POS, while the name and detail code come from the POS and its bank account.
                    to.Code = item.Bank.ToBankAccountCode;
                    to.Name = tobankName;
                    to.DetailCode = toBankAccount?.DetailAccountCode;
                }

                // Unlike the create payment handler, receipt items forward the request item's Code
                // and carry no commission.
                trsItems.Add(new TreasuryDocumentItemCommandDto
                {
                    From = from,
                    To = to,
                    TrsOperationType = TrsOperationType.Receipt,
                    Amount = item.Amount,
                    CurrencyTypeCode = item.CurrencyTypeCode,
                    CurrencyRate = item.CurrencyRate,
                    Summary = item.Summary,
                    TrackingCode = item.TrackingCode,
                    TrackingDate = item.TrackingDate,
                    Code = item.Code,
                    CashFlowCode = item.CashFlowCode
                });
            }

            // Serial and Number from the request identify the document to update; the issuer is
            // again the sale module.
            var command = new UpdateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = trsItems,
                IssuerSystem = SystemModule.Sale,
                Serial = request.Serial,
                Number=request.Number
            };
            return await _mediator.Send(command, cancellationToken);
        }
    }
}
