/*
 * Turns a shop receipt request into a generic treasury document. For each item it loads the cash
 * flow, then uses the unit of work's repositories to resolve the source correspondent and the
 * destination cash desk, bank account or POS into From and To assignor DTOs. Every item is marked
 * as a non-cash operation. The finished list is sent through MediatR as a CreateTrsDocumentCommand
 * with the Sale issuer system, and that command's response is returned unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands
{
    internal sealed class CreateShopReceiptCommandHandler
        (IUnitOfWorkContext unitOfWorkContext, IMediator mediator) : IRequestHandler<CreateShopReceiptCommand, BaseCommandResponse<long>>
    {
        public async Task<BaseCommandResponse<long>> Handle(CreateShopReceiptCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            List<TreasuryDocumentItemCommandDto> items = [];
            foreach (var item in request.Items)
            {
                var from = new AssignorCommandDto();
                var to = new AssignorCommandDto();

                // In both branches below, the cash flow's subsidiary account becomes the
                // correspondent side's subsidiary code, falling back to 0 when it has none.
                var cashFlow = await unitOfWork.CashFlowRepository.GetAsync(item.CashFlowCode);

                // If both Cash and Bank are set, the Bank block runs second and overwrites every
                // field assigned here. If neither is set, From and To stay as freshly constructed
                // DTOs.
                if (item.Cash is not null)
                {
                    // Lookups that find nothing leave names null and subsidiary codes at 0,
                    // without throwing here.
                    var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.FromCorrespondentCode, false);
                    from.Type = AssignorType.Corresponding;
                    from.Code = item.Cash.FromCorrespondentCode;
                    from.Name = correspondent?.Name;
                    from.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0;

                    var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.ToCashDeskCode);
                    to.Type = AssignorType.CashDesk;
                    to.Code = item.Cash.ToCashDeskCode;
                    to.Name = cashDesk?.Name;
                    to.SubsidiaryCode = cashDesk?.CashSubsidiaryAccountCode ?? 0;
                    to.DetailCode = cashDesk?.DetailAccountCode;
                }


                if (item.Bank is not null)
                {
                    var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.FromCorrespondentCode, false);
                    from.Type = AssignorType.Corresponding;
                    from.Code = item.Bank.FromCorrespondentCode;
                    from.Name = correspondent?.Name;
                    from.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0;

                    var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.ToBankAccountCode);
                    string? bankName = bankAccount?.Name;

                    // ToBankAccountCode may name a POS instead. When no bank account matches, the
                    // POS's linked bank account supplies the detail code and the fallback
                    // subsidiary, and the POS name is used. To.Code still keeps the original code.
                    if (bankAccount is null)
                    {
                        var pos = await unitOfWork.PosRepository.GetAsync(item.Bank.ToBankAccountCode);

                        bankAccount = await unitOfWork.BankAccountRepository.GetAsync(pos?.BankAccountCode ?? 0);
                        bankName = pos?.Name;

                        // A lifted comparison with null is false, so a missing POS or a null
                        // floating cheque code takes the bank account path. For example, a
                        // floating cheque code of 0 uses the linked bank account's cash
                        // subsidiary, while a code of 7 is used directly.
                        if (pos?.FloatingChequeSubsidiaryAccountCode > 0)
                            to.SubsidiaryCode = pos?.FloatingChequeSubsidiaryAccountCode ?? 0;
                        else
                            to.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;
                    }
                    else
                        to.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;

                    to.Type = AssignorType.BankAccount;
                    to.Code = item.Bank.ToBankAccountCode;
                    to.Name = bankName;
                    to.DetailCode = bankAccount?.DetailAccountCode;
                }



                items.Add(new TreasuryDocumentItemCommandDto
                {
                    From = from,
                    To = to,
                    TrsOperationType = TrsOperationType.NonCash,
                    Amount = item.Amount,
                    CurrencyTypeCode = item.CurrencyTypeCode,
                    CurrencyRate = item.CurrencyRate,
                    Summary = item.Summary,
                    TrackingCode = item.TrackingCode,
                    TrackingDate = item.TrackingDate,
                    CashFlowCode = item.CashFlowCode
                });
            }

            // The request is sent even when Items was empty, producing a document with no lines.
            var result = await mediator.Send(new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = items,
                IssuerSystem = SystemModule.Sale,
                SubSystem = request.SubSystem
            }, cancellationToken);

            return result;
        }
    }
}
