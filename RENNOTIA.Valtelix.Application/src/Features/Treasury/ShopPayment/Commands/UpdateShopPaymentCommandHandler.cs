/*
 * Translates a shop-payment update into a treasury document update. Each payment line becomes one
 * Move item whose To side is the correspondent and whose From side is either a cash desk or a bank
 * account. Lookups fill the names and account codes. The cash flow's subsidiary account is used as
 * the correspondent's. The built command goes through the mediator, whose answer becomes this
 * handler's result, so saving and its checks happen in the document update handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopPayment.Commands;

internal sealed class UpdateShopPaymentCommandHandler : IRequestHandler<UpdateShopPaymentCommand, BaseCommandResponse<bool>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    IMediator _mediator;

    public UpdateShopPaymentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;

    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateShopPaymentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        List<TreasuryDocumentItemCommandDto> trsItems = new List<TreasuryDocumentItemCommandDto>();
        foreach (var item in request.Items)
        {
            // Step 1: Instantiate your objects before the if statements
            AssignorCommandDto from = new AssignorCommandDto();
            // From and To start as empty objects. A line with neither Cash nor Bank is still added
            // with these defaults.
            AssignorCommandDto to = new AssignorCommandDto();

            CorrespondentDto? correspondent;
            CashDeskDetailDto? cashDesk;
            BankAccountDto? bankAccount;
            // Commission starts at 0, not null. Cash lines therefore send a zero commission, and
            // only bank lines replace it.
            decimal? commission = default(decimal);

            // Fetch CashFlow first as both branches use the SubsidiaryAccountCode
            var cashFlow = await unitOfWork.CashFlowRepository.GetAsync(item.CashFlowCode);

            // Step 2: Populate objects based on Cash payment (Source: CashDesk)
            if (item.Cash != null)
            {
                // The correspondent is looked up only for its name. A missing correspondent leaves
                // To.Name null but keeps the code.
                correspondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.ToCorrespondentCode, false);

                // 'to ' is the Correspondent
                to.Type = AssignorType.Person;
                to.Code = item.Cash.ToCorrespondentCode;
                to.Name = correspondent?.Name;
                // A cash flow without a subsidiary account gives 0 here rather than null. The same
                // fallback applies to the cash desk's subsidiary account below.
                to.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0;

                cashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.FromCashDeskCode);
                // 'from ' is the Cash Desk
                from.Type = AssignorType.CashDesk;
                from.Code = item.Cash.FromCashDeskCode;
                from.Name = cashDesk?.Name;
                from.SubsidiaryCode = cashDesk?.CashSubsidiaryAccountCode ?? 0;
                from.DetailCode = cashDesk?.DetailAccountCode;
            }

            // Step 3: Populate objects based on Bank payment (Source: BankAccount)
            if (item.Bank != null)
            {
                // This branch runs after the cash branch. A line carrying both Cash and Bank ends
                // with the bank values in From and To, plus the bank's commission.
                correspondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.ToCorrespondentCode, false);

                // 'to ' is the Correspondent
                to.Type = AssignorType.Person;
                to.Code = item.Bank.ToCorrespondentCode;
                to.Name = correspondent?.Name;
                to.SubsidiaryCode = cashFlow.SubsidiaryAccountCode ?? 0;

                bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.FromBankAccountCode);

                // 'from ' is the Bank
                from.Type = AssignorType.Bank;
                from.Code = item.Bank.FromBankAccountCode;
                from.Name = bankAccount?.Name;
                // The bank's source subsidiary is read from its CashSubsidiaryAccountCode, falling
                // back to 0 like the cash desk case.
                from.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;
                from.DetailCode = bankAccount?.DetailAccountCode;

                commission = item.Bank.Commission;
            }

            // Step 4: Fill the items collection
            trsItems.Add(new TreasuryDocumentItemCommandDto
            {
                From = from,
                To = to,
                TrsOperationType = TrsOperationType.Move, // Mapping operation type
                Amount = item.Amount,
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyRate = item.CurrencyRate,
                Summary = item.Summary,
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate,
                Commission = commission,
                Code = item.Code,
                CashFlowCode = item.CashFlowCode
            });
        }




        // The header fields and the built items replace the existing document identified by serial
        // and number. The document is tagged as issued by the treasury module.
        var command = new UpdateTrsDocumentCommand()
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = trsItems,
            IssuerSystem = Domain.Enums.SystemModule.Treasury,
            Serial = request.Serial,
            Number = request.Number
        };



        // The response, including any validation failure from the document update, is returned
        // unchanged.
        return await _mediator.Send(command, cancellationToken);


    }
}
