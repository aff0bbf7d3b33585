/*
 * Turns a receipt request into one treasury deposit document, then runs the user's personal
 * balance tasks for it. Handle reads the person detail-account group code, but only when a line
 * holds an incoming cheque. It maps each request line through BuildItemAsync into a deposit item
 * and sends the items as a CreateTrsDocumentCommand through MediatR. The serial in that response
 * goes, with the items, to HandleUserTask. That method asks whether the current user has active
 * cash-balance or cheque-in-hand tasks and, if so, sends rows to each. The two static helpers take
 * the unit of work as a parameter, so they can be called without a handler instance.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Threading;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;

/// <summary>
/// tokenHelper is used only in the task step, for the logged-in user's code and base currency
/// settings.
/// </summary>
internal sealed class CreateReceiptCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITokenHelper tokenHelper) : IRequestHandler<CreateReceiptCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator mediator = mediator;
    private readonly ITokenHelper tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<long>> Handle(CreateReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var trsItems = new List<TreasuryDocumentItemCommandDto>();

        // Read once before the loop so every line is checked against the same group code; it stays
        // 0 when no line has a cheque.
        var linkHesabPersonGroupCode = await GetLinkHesabPersonGroupCodeAsync(unitOfWork, request.Items);

        // Lines are built one at a time in request order, and the item list keeps that order;
        // BuildItemAsync also writes TrackingCode and TrackingDate back onto cheque lines of the
        // request.
        foreach (var item in request.Items)
            trsItems.Add(await BuildItemAsync(unitOfWork, item, linkHesabPersonGroupCode));

        // تولید و ارسال سند خزانه
        //--------------------------------------------------------

        var trsCmdResp = await mediator.Send(new CreateTrsDocumentCommand
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = trsItems,
            IssuerSystem= SystemModule.Treasury
        },
        cancellationToken);

        // The Data of the document response is taken as the document serial, which HandleUserTask
        // uses to load the header for the document number.
        var trsDocumentSerial = trsCmdResp.Data;

        // Tasks run only after the document command has returned, and the value returned to the
        // caller is the document command's own response.
        await HandleUserTask(trsDocumentSerial, trsItems,request.Date);

        //--------------------------------------------------------

        return trsCmdResp;
    }

    /// <summary>
    /// The person detail-account group the cheque lines are checked against.
    /// </summary>
    internal static async Task<long> GetLinkHesabPersonGroupCodeAsync(IUnitOfWork unitOfWork, IEnumerable<ReceiptItemCommandDto> items)
    {
        var linkHesabPersonGroupCode = (long)0;

        // Only cheque lines use the group, so the key-value lookup is skipped otherwise and the
        // method returns 0.
        if (items.Any(x => x.ChequeIn != null))
        {
            // The value is stored as text under the LinkHesab / Person_Group key and converted
            // with ToLong.
            linkHesabPersonGroupCode = (await unitOfWork.KeyValueRepository
                 .GetValueAsync("LinkHesab", "Person_Group", "")).ToLong();
        }

        return linkHesabPersonGroupCode;
    }

    /// <summary>
    /// One request line as the deposit item of the treasury document; the update builds its lines
    /// the same way.
    /// </summary>
    internal static async Task<TreasuryDocumentItemCommandDto> BuildItemAsync(IUnitOfWork unitOfWork, ReceiptItemCommandDto item, long linkHesabPersonGroupCode)
    {
        // Both sides start as empty assignors, so a line with none of the four parts yields an
        // empty from and to. The blocks run in the order cash, bank, cheque, income, and if a line
        // carried more than one part, the later block overwrites the fields it sets.
        var from = new AssignorCommandDto();
        var to = new AssignorCommandDto();
        ChequeInCommandDto? chequeIn = null;

        if (item.Cash != null)
        {
            // A missing correspondent leaves Name and DetailCode null; the subsidiary, cost-centre
            // and project codes come from the request, not from the correspondent.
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
            // A missing cash desk gives subsidiary 0 rather than null.
            to.SubsidiaryCode = toCashDesk?.CashSubsidiaryAccountCode ?? 0;
            to.DetailCode = toCashDesk?.DetailAccountCode;
            // The receiving side reuses the payer's cost centre and project; the bank and cheque
            // blocks make the same copy.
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

            // ToBankAccountCode is tried first as a bank account code.
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.ToBankAccountCode);

            var bankAccountName = bankAccount?.Name;

            // When no bank account matches, the same code is looked up as a POS and the bank
            // account behind that POS is loaded instead. to.Code below still keeps the POS code,
            // while DetailCode comes from the POS's bank account.
            if (bankAccount == null)
            {
                var pos = await unitOfWork.PosRepository.GetAsync(item.Bank.ToBankAccountCode);

                bankAccount = await unitOfWork.BankAccountRepository.GetAsync(pos?.BankAccountCode ?? 0);
                bankAccountName = pos?.Name;

                // The lifted comparison is false when pos or its code is null. So a POS with no
                // floating-cheque subsidiary, or with 0, falls back to its bank account's cash
                // subsidiary, and to 0 when that account is missing too.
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

            // Guarantee cheques post to the cash desk's guarantee subsidiary, every other cheque
            // type to its cheque subsidiary.
            if (item.ChequeIn.Type != ChequeType.Guarantee)
                toCashDeskSubsidiaryCode = toCashDesk.ChequeSubsidiaryAccountCode;
            else
                toCashDeskSubsidiaryCode = toCashDesk.GuaranteeSubsidiaryAccountCode.Value;

            // For non-guarantee cheques whose subsidiary is linked to the person group from
            // GetLinkHesabPersonGroupCodeAsync, the receiving detail account becomes the payer's
            // detail account; otherwise the cash desk's own is kept.
            if (item.ChequeIn.Type != ChequeType.Guarantee)
            {
                var hasGroup = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(linkHesabPersonGroupCode, toCashDeskSubsidiaryCode);

                if (hasGroup)
                    toCashDeskDetailCode = from.DetailCode;
            }

            // The request line itself is changed here: its tracking fields take the cheque number
            // and the cheque date in system date format, and the returned item reads them back
            // from the line.
            item.TrackingCode = item.ChequeIn.Number;
            item.TrackingDate = item.ChequeIn.Date?.GetSystemDate();

            to.Type = AssignorType.CashDesk;
            to.Code = item.ChequeIn.ToCashDeskCode;
            to.Name = toCashDesk?.Name;
            to.SubsidiaryCode = toCashDeskSubsidiaryCode;
            to.DetailCode = toCashDeskDetailCode;
            to.CostCenterCode = from.CostCenterCode;
            to.ProjectCode = from.ProjectCode;

            // The check comes after from and to are filled, so an empty number throws before any
            // cheque data is built and, since Handle builds all items first, before the document
            // command is sent.
            if(item.ChequeIn.Number.IsEmpty())
            {
                throw new ApplicationException("شماره چک نا معتبر");
            }

            // The cheque's summary is the line summary and its correspondent code is the payer's.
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
            };
        }

        if (item.Income != null)
        {
            // The income type supplies the name and the source subsidiary (0 if not found);
            // detail, cost-centre and project accounts on both sides come from the request.
            var income = await unitOfWork.CostIncomeTypeRepository.GetAsync(item.Income.IncomeTypeCode, CostIncomeCommandType.Income);

            from.Type = AssignorType.Income;
            from.Code = item.Income.IncomeTypeCode;
            from.Name = income?.Name;
            from.SubsidiaryCode = income?.SubsidiaryAccountCode??0;
            from.DetailCode = item.Income.FromDetailAccountCode;
            from.CostCenterCode = item.Income.FromCostCenterAccountCode;
            from.ProjectCode = item.Income.FromProjectAccountCode;

            // The receiving side has type Undefined, and this block sets no Code or Name for it;
            // its accounts are taken from the request as given.
            to.Type = AssignorType.Undefined;
            to.SubsidiaryCode = item.Income.ToSubsidiaryAccountCode;
            to.DetailCode = item.Income.ToDetailAccountCode;
            to.CostCenterCode = item.Income.ToCostCenterAccountCode;
            to.ProjectCode = item.Income.ToProjectAccountCode;
        }

        // Every item built here is a deposit; amount, currency and rate pass through unchanged.
        return new TreasuryDocumentItemCommandDto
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
            TrackingDate = item.TrackingDate
        };
    }

    /// <summary>
    /// Gets its own unit of work from the context, then decides from two task-existence queries
    /// whether any work is needed before loading anything else.
    /// </summary>
    private async Task HandleUserTask(long trsDocumentSerial, List<TreasuryDocumentItemCommandDto> trsItems, DateTime date)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Both flags stay false unless the matching query reports an active task for the logged-in
        // user.
        var cashTask = false;
        var chequeTask = false;

        //وظایف شخصی مانده صندوق
        //-----------------------------------
        var cashTaskResp = await mediator.Send(new IsActiveUserTaskExistsQuery()
        {
            EventUserCode = tokenHelper.LoginInfo.UserCode.ToInt(),

            TriggerType = UserTaskTriggerType.PersonalCashBalance
        });

        cashTask = cashTaskResp.Data;
        //-----------------------------------

        //وظایف شخصی مانده چک
        //-----------------------------------
        if (trsItems.Any(x=>x.ChequeIn!=null))
        {
            // The cheque-in-hand query is sent only when at least one item carries an incoming
            // cheque, so receipts of cash, bank or income alone never reach that task.
            var chequeTaskResp = await mediator.Send(new IsActiveUserTaskExistsQuery()
            {
                EventUserCode = tokenHelper.LoginInfo.UserCode.ToInt(),

                TriggerType = UserTaskTriggerType.PersonalChequeInHandBalance
            });

            chequeTask = chequeTaskResp.Data;
        }

        //-----------------------------------

        if (!(cashTask || chequeTask))
            return;

        //-----------------------------------

        var companyInfoResp = await mediator.Send(new Features.General.CompanyInfo.Queries.GetCompanyInfoQuery
        {
            LoadPicThumb=false
        });

        // Company info and the document header are loaded only after the early return, so a user
        // with neither task triggers neither lookup.
        var companyInfo = companyInfoResp.Data;

        // Headers are fetched for this one serial; DocumentNumber below uses the first one, or
        // null when none comes back.
        var docHeaders = await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync(new[] { trsDocumentSerial });

        var trsTask = new List<ReceiptTask>();

        foreach (var item in trsItems)
        {
            // The mobile number is looked up by `From.Code` only when the source is a
            // correspondent. For income items that code is the income type code, so none is set.
            var correspondentMobileNo = item.From.Type == AssignorType.Correspondent
                ? await unitOfWork.CorrespondentRepository.GetMobileNo(item.From.Code)
                : null;

            // Decimal places default to the login's base currency; a line in another currency uses
            // that currency's DecimalCount instead.
            var baseCurrencyCode = tokenHelper.LoginInfo.BaseCurrencyCode;
            var baseCurrencyDecimalCount = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

            if (item.CurrencyTypeCode != null&& item.CurrencyTypeCode!=baseCurrencyCode)
            {
                var currency = await unitOfWork.CurrencyTypeRepository.GetAsync(item.CurrencyTypeCode.Value);
                baseCurrencyDecimalCount = currency.DecimalCount;
            }

            // Amount is rounded with Math.Round's default midpoint-to-even rule, so 0.125 at 2
            // places becomes 0.12. It is then turned into text and formatted with ToNumber at the
            // same number of places. Non-cheque rows get empty strings for ChequeNumber and
            // MaturityDate.
            trsTask.Add(new ReceiptTask
            {
                CorrespondentCode = item.From.Code,
                CorrespondentName = item.From.Name,
                CorrespondentMobileNo = correspondentMobileNo,
                Summary = item.Summary,
                CurrentDateTime = DateTime.Now.GetSystemDate(),
                DocumentDateLocal = date.GetSystemDate(),
                CompanyName = companyInfo.Name,
                Amount = Math.Round(item.Amount, baseCurrencyDecimalCount).ToString().ToNumber(baseCurrencyDecimalCount),
                DocumentNumber= docHeaders?.FirstOrDefault()?.Number.ToString(),
                ChequeNumber= item.ChequeIn?.Number??"",
                MaturityDate=item.ChequeIn?.Date?.GetSystemDate()??"",
                IsCheque = item.ChequeIn != null,
            });
        }

        // The cash-balance task receives a row for every item, cheque items included.
        if(cashTask)
        {
            // Each row is a dictionary whose keys match the ReceiptTask property names; both task
            // blocks build the same keys, so a key renamed in one should be renamed in the other.
            var tasks = new List<Dictionary<string, object>>();

            foreach (var item in trsTask)
            {
                tasks.Add(new Dictionary<string, object>
                {
                    { "CorrespondentCode", item.CorrespondentCode },
                    { "CorrespondentName", item.CorrespondentName },
                    { "CorrespondentMobileNo", item.CorrespondentMobileNo },
                    { "Summary", item.Summary },
                    { "CurrentDateTime", item.CurrentDateTime },
                    { "DocumentDateLocal", item.DocumentDateLocal },
                    { "CompanyName", item.CompanyName },
                    { "Amount", item.Amount },
                    { "DocumentNumber", item.DocumentNumber },
                    { "ChequeNumber", item.ChequeNumber },
                    { "MaturityDate", item.MaturityDate },
                    { "IsCheque", item.IsCheque },
                });
            }

            //وظیفه شخصی مانده صندوق
            //-----------------------------------

            await mediator.Send(new Features.General.UserTask.Commands.ExecuteOnEventUserTaskCommand()
            {
                TriggerType = UserTaskTriggerType.PersonalCashBalance,
                EventUserCode = tokenHelper.LoginInfo.UserCode.ToInt(),
                RobotModel = tasks
            });
        }

        // The cheque-in-hand task receives only rows with IsCheque set.
        if (chequeTask)
        {
            var tasks = new List<Dictionary<string, object>>();

            foreach (var item in trsTask.Where(x => x.IsCheque))
            {
                tasks.Add(new Dictionary<string, object>
                {
                    { "CorrespondentCode", item.CorrespondentCode },
                    { "CorrespondentName", item.CorrespondentName },
                    { "CorrespondentMobileNo", item.CorrespondentMobileNo },
                    { "Summary", item.Summary },
                    { "CurrentDateTime", item.CurrentDateTime },
                    { "DocumentDateLocal", item.DocumentDateLocal },
                    { "CompanyName", item.CompanyName },
                    { "Amount", item.Amount },
                    { "DocumentNumber", item.DocumentNumber },
                    { "ChequeNumber", item.ChequeNumber },
                    { "MaturityDate", item.MaturityDate },
                    { "IsCheque", item.IsCheque },
                });
            }

            //وظیفه شخصی مانده چک در دست
            //-----------------------------------

            await mediator.Send(new Features.General.UserTask.Commands.ExecuteOnEventUserTaskCommand()
            {
                TriggerType = UserTaskTriggerType.PersonalChequeInHandBalance,
                EventUserCode = tokenHelper.LoginInfo.UserCode.ToInt(),
                RobotModel = tasks
            });

        }
    }

    /// <summary>
    /// Holds one item's values already formatted as text for the task rows; only CorrespondentCode
    /// and IsCheque keep non-string types.
    /// </summary>
    private class ReceiptTask
    {
        /// <summary>
        /// Filled from From.Code, so for income items it holds the income type code rather than a
        /// correspondent code.
        /// </summary>
        public long CorrespondentCode { get; set; }
        public string? CorrespondentName { get; set; }
        public string? CorrespondentMobileNo { get; set; }
        public string? Amount { get; set; }
        public string? Summary { get; set; }
        public string? CurrentDateTime { get; set; }
        public string? DocumentDateLocal { get; set; }
        public string? DocumentNumber { get; set; }
        public string? CompanyName { get; set; }
        public string? ChequeNumber { get; set; }
        public string? MaturityDate { get; set; }
        public bool IsCheque { get; set; }
    }
}
