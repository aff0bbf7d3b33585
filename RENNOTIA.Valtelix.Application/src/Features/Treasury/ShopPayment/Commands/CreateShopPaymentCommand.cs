/*
 * Turns a shop payment request into a treasury payment document and returns the response of
 * sending one CreateTrsDocumentCommand through MediatR. Each request item becomes a document item
 * that runs from the cash desk or bank account paying out to the correspondent being paid.
 * Repositories are only read here, to resolve names and account codes; the handler of the sent
 * command creates the document.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopPayment.Commands
{
    /// <summary>
    /// The request reuses the shop payment fields from its base DTO and adds the subsystem, which
    /// is passed through to the treasury document.
    /// </summary>
    public class CreateShopPaymentCommand : ShopPaymentParamDto, IRequest<BaseCommandResponse<long>>
    {
        public ShopSystemType SubSystem { get; set; }
    }

    internal sealed class CreateShopPaymentCommandHandler : IRequestHandler<CreateShopPaymentCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        public CreateShopPaymentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        /// <summary>
        /// Items are mapped in request order, one document item per request item, so an empty Items
        /// list yields a document command with no items.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateShopPaymentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            List<TreasuryDocumentItemCommandDto> trsItems = new();
            foreach (var item in request.Items)
            {
                var from = new AssignorCommandDto();
                var to = new AssignorCommandDto();
                // Stays 0 for cash items; only the bank branch replaces it with the bank item's
                // commission, which may be null.
                decimal? commission = 0;
                var cashFlow = await unitOfWork.CashFlowRepository.GetAsync(item.CashFlowCode);

                // The cash and bank checks are independent ifs. When an item has both, the bank
                // branch runs second and overwrites From, To and commission. With neither, both
                // assignors stay as freshly constructed objects.
                if (item.Cash is not null)
                {
                    var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.ToCorrespondentCode, false);
                    to.Type = AssignorType.Correspondent;
                    to.Code = item.Cash.ToCorrespondentCode;
                    to.Name = toCorrespondent?.Name;
                    // The destination's subsidiary account comes from the item's cash flow, not
                    // from the correspondent, and falls back to 0 when the cash flow has none.
                    to.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0; ;

                    var fromCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.FromCashDeskCode);
                    from.Type = AssignorType.CashDesk;
                    from.Code = item.Cash.FromCashDeskCode;
                    from.Name = fromCashDesk?.Name;
                    // The null-conditional reads let a cash desk code that matches no record
                    // continue: the name and detail code become null and the subsidiary code
                    // becomes 0.
                    from.SubsidiaryCode = fromCashDesk?.CashSubsidiaryAccountCode ?? 0;
                    from.DetailCode = fromCashDesk?.DetailAccountCode;

                }

                if (item.Bank is not null)
                {
                    var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.ToCorrespondentCode,false);
                    to.Type = AssignorType.Correspondent;
                    to.Code = item.Bank.ToCorrespondentCode;
                    to.Name=toCorrespondent?.Name;
                    to.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0;

                    var fromBankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.FromBankAccountCode);
                    from.Type = AssignorType.BankAccount;
                    from.Code = item.Bank.FromBankAccountCode;
                    from.Name = fromBankAccount?.Name;
                    from.SubsidiaryCode = fromBankAccount?.CashSubsidiaryAccountCode??0;
                    from.DetailCode=fromBankAccount?.DetailAccountCode; ;
                    commission = item.Bank.Commission;
                }

                trsItems.Add(new TreasuryDocumentItemCommandDto
                {
                    From = from,
                    To = to,
                    TrsOperationType = TrsOperationType.Payment,
                    Amount = item.Amount,
                    CurrencyTypeCode = item.CurrencyTypeCode,
                    CurrencyRate = item.CurrencyRate,
                    Summary = item.Summary,
                    TrackingCode = item.TrackingCode,
                    TrackingDate = item.TrackingDate,
                    Commission =commission,
                    CashFlowCode=item.CashFlowCode
                });
            }

            // The request header supplies the summary and date; the document is marked as issued
            // by the sale module under the request's subsystem.
            var command = new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = trsItems,
                IssuerSystem = SystemModule.Sale,
                SubSystem =request.SubSystem
            };
            return await _mediator.Send(command, cancellationToken)!;
        }
    }
}
