using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Threading;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;

/// <summary>
/// Rewrites the deposit treasury document with the request's Serial, one item per request line, so
/// the whole line set is replaced by what the request carries.
/// </summary>
internal sealed class UpdateReceiptCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator) : IRequestHandler<UpdateReceiptCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator mediator = mediator;

    /// <summary>
    /// Returns the response of the document update command unchanged.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(UpdateReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var trsItems = new List<TreasuryDocumentItemCommandDto>();

        var linkHesabPersonGrouCode = (long)0;

        // The group code is read only when some item is a cheque, because only the cheque branch
        // uses it. Otherwise it stays 0.
        if (request.Items.Any(x => x.ChequeIn != null))
        {
            linkHesabPersonGrouCode = (await unitOfWork.KeyValueRepository
                 .GetValueAsync("LinkHesab", "Person_Group", "")).ToLong();
        }

        // Existing lines are loaded so that cheque lines keep the cheque code they already have.
        var currentItems = (await unitOfWork.TreasuryDocumentRepository.GetAllItemsAsync(request.Serial)).Result;

        foreach (var item in request.Items)
        {
            var from = new AssignorCommandDto();
            var to = new AssignorCommandDto();
            ChequeInCommandDto? chequeIn = null;

            if (item.Cash != null)
            {
                var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.FromCorrespondentCode);

                from.Type = AssignorType.Correspondent;
                from.Code = item.Cash.FromCorrespondentCode;
                from.Name = fromCorrespondent?.Name;
                from.SubsidiaryCode = item.Cash.FromSubsidiaryAccountCode;
                from.DetailCode = fromCorrespondent?.DetailAccountCode;
                from.CostCenterCode = item.Cash.FromCostCenterAccountCode;
                from.ProjectCode = item.Cash.FromProjectAccountCode;

                var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.ToCashDeskCode);

                to.Type = AssignorType.CashDesk;
                to.Code = item.Cash.ToCashDeskCode;
                to.Name = toCashDesk?.Name;
                // A missing cash desk leaves the subsidiary at 0 and the name and detail null, and
                // no error is raised here.
                to.SubsidiaryCode = toCashDesk?.CashSubsidiaryAccountCode ?? 0;
                to.DetailCode = toCashDesk?.DetailAccountCode;
                // The target always reuses the source's cost center and project, so both sides of
                // the entry share them.
                to.CostCenterCode = from.CostCenterCode;
                to.ProjectCode = from.ProjectCode;
            }

            if (item.Bank != null)
            {
                var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.FromCorrespondentCode);

                from.Type = AssignorType.Correspondent;
                from.Code = item.Bank.FromCorrespondentCode;
                from.Name = fromCorrespondent?.Name;
                from.SubsidiaryCode = item.Bank.FromSubsidiaryAccountCode;
                from.DetailCode = fromCorrespondent?.DetailAccountCode;
                from.CostCenterCode = item.Bank.FromCostCenterAccountCode;
                from.ProjectCode = item.Bank.FromProjectAccountCode;

                var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.ToBankAccountCode);

                var bankAccountName = bankAccount?.Name;

                // The target code may not be a bank account. In that case it is looked up as a POS
                // terminal, and that terminal's bank account supplies the detail code.
                if (bankAccount == null)
                {
                    var pos = await unitOfWork.PosRepository.GetAsync(item.Bank.ToBankAccountCode);

                    bankAccount = await unitOfWork.BankAccountRepository.GetAsync(pos?.BankAccountCode ?? 0);
                    bankAccountName = pos?.Name;

                    // A POS floating-cheque subsidiary is used only when it is set and positive. A
                    // null compares as false and falls back to the bank account's cash subsidiary,
                    // or 0 when that is missing too.
                    if (pos?.FloatingChequeSubsidiaryAccountCode > 0)
                        to.SubsidiaryCode = pos.FloatingChequeSubsidiaryAccountCode.Value;
                    else
                        to.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;
                }
                else
                    to.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;

                to.Type = AssignorType.Bank;
                to.Code = item.Bank.ToBankAccountCode;
                to.Name = bankAccountName;
                to.DetailCode = bankAccount?.DetailAccountCode;
                to.CostCenterCode = from.CostCenterCode;
                to.ProjectCode = from.ProjectCode;
            }

            // Blocks run in the order cash, bank, cheque, income, and each one rewrites the same
            // `from`/`to`. If an item carries more than one payment kind, the later block wins for
            // every field it sets. The income block sets no `to.Code` or `to.Name`, so values from
            // an earlier block stay.
            if (item.ChequeIn != null)
            {
                var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.ChequeIn.FromCorrespondentCode);

                from.Type = AssignorType.Correspondent;
                from.Code = item.ChequeIn.FromCorrespondentCode;
                from.Name = fromCorrespondent?.Name;
                from.SubsidiaryCode = item.ChequeIn.FromSubsidiaryAccountCode;
                from.DetailCode = fromCorrespondent?.DetailAccountCode;
                from.CostCenterCode = item.ChequeIn.FromCostCenterAccountCode;
                from.ProjectCode = item.ChequeIn.FromProjectAccountCode;

                var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.ChequeIn.ToCashDeskCode);

                var toCashDeskDetailCode = toCashDesk?.DetailAccountCode;

                long toCashDeskSubsidiaryCode;

                if (item.ChequeIn.Type != ChequeType.Guarantee)
                    toCashDeskSubsidiaryCode = toCashDesk.ChequeSubsidiaryAccountCode;
                else
                    toCashDeskSubsidiaryCode = toCashDesk.GuaranteeSubsidiaryAccountCode.Value;

                // Non-guarantee cheques only: if the cash desk's cheque subsidiary is linked to
                // the detail group read at the top, the payer's detail account replaces the desk's
                // own. This keeps each cheque posted against its payer.
                if (item.ChequeIn.Type != ChequeType.Guarantee)
                {
                    var hasGreoup = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(linkHesabPersonGrouCode, toCashDeskSubsidiaryCode);

                    if (hasGreoup)
                        toCashDeskDetailCode = from.DetailCode;
                }

                // This writes into the incoming request item, so the cheque number and date become
                // the tracking code and date sent with the document item below.
                item.TrackingCode = item.ChequeIn.Number;
                item.TrackingDate = item.ChequeIn.Date?.GetSystemDate();

                to.Type = AssignorType.CashDesk;
                to.Code = item.ChequeIn.ToCashDeskCode;
                to.Name = toCashDesk?.Name;
                to.SubsidiaryCode = toCashDeskSubsidiaryCode;
                to.DetailCode = toCashDeskDetailCode;
                to.CostCenterCode = from.CostCenterCode;
                to.ProjectCode = from.ProjectCode;

                // Throwing here ends the whole request before any treasury document is sent, so
                // one blank cheque number rejects every item.
                if(item.ChequeIn.Number.IsEmpty())
                {
                    throw new ApplicationException("شماره چک نا معتبر");
                }

                chequeIn = new ChequeInCommandDto()
                {
                    CorrespondentCode = item.ChequeIn.FromCorrespondentCode,
                    Type = item.ChequeIn.Type,
                    Number= item.ChequeIn.Number,
                    SayadId = item.ChequeIn.SayadId,
                    Date = item.ChequeIn.Date,
                    BankName = item.ChequeIn.BankName,
                    PhoneNo = item.ChequeIn.PhoneNo,
                    Summary = item.Summary,
                    Code = item.Code == null ? null : currentItems.FirstOrDefault(x => x.Code == item.Code || x.LinkCode == item.Code)?.ChequeCode,
                };
            }

            if (item.Income != null)
            {
                var income = await unitOfWork.CostIncomeTypeRepository.GetAsync(item.Income.IncomeTypeCode, CostIncomeCommandType.Income);

                from.Type = AssignorType.Income;
                from.Code = item.Income.IncomeTypeCode;
                from.Name = income?.Name;
                from.SubsidiaryCode = income?.SubsidiaryAccountCode??0;
                from.DetailCode = item.Income.FromDetailAccountCode;
                from.CostCenterCode = item.Income.FromCostCenterAccountCode;
                from.ProjectCode = item.Income.FromProjectAccountCode;

                // Income moves from an income type into an account chosen directly by the caller,
                // so the target has no assignor type.
                to.Type = AssignorType.Undefined;
                to.SubsidiaryCode = item.Income.ToSubsidiaryAccountCode;
                to.DetailCode = item.Income.ToDetailAccountCode;
                to.CostCenterCode = item.Income.ToCostCenterAccountCode;
                to.ProjectCode = item.Income.ToProjectAccountCode;
            }

            trsItems.Add(new TreasuryDocumentItemCommandDto
            {
                From = from,
                To = to,
                TrsOperationType = TrsOperationType.Deposit,
                ChequeIn = chequeIn,
                Amount = item.Amount,
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyRate = item.CurrencyRate,
                Summary = item.Summary,
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate,
                Code = item.Code,
            });
        }

        return await mediator.Send(new UpdateTrsDocumentCommand
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = trsItems,
            IssuerSystem = SystemModule.Treasury,
            Serial = request.Serial,
            Number = request.Number,
        },
        cancellationToken);
    }
}
