/*
 * Builds the dashboard summary: bank and cash balances with their last transactions for the
 * login's current year, plus invoice totals for this month and last month. Cash items from the
 * subsidiary account repository are split by HasBankAccountLink into bank and cash code sets, and
 * each set is queried only when it is non-empty. Month bounds come from the Shamsi helper or from
 * the Gregorian calendar, depending on the login's date type. All queries share one unit of work
 * from the context, and the result is wrapped in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.DTOs.General.DashBoard;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.DashBoard.Queries;

internal sealed class GetDashBoardQueryHandler : IRequestHandler<GetDashBoardQuery, BaseCommandResponse<DashBoardDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetDashBoardQueryHandler(IUnitOfWorkContext unitOfWorkContext,ITokenHelper tokenHelper
        )
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }


    public async Task<BaseCommandResponse<DashBoardDto>> Handle(GetDashBoardQuery request, CancellationToken cancellationToken)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();

        // The login's current year is converted with ToShort, passing -1, and scopes the balance
        // and last-transaction queries.
        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var bankAccounts = (await uow.SubsidiaryAccountRepository.GetCashItemsAsync(null, null)).Result;

        var banksIds = bankAccounts.Where(x => x.HasBankAccountLink).Select(x => x.Code);
        var cashIds = bankAccounts.Where(x => !x.HasBankAccountLink).Select(x => x.Code);
        
        var totalBankAmounts = 0M;
        // Without matching accounts these stay as newly constructed DTOs rather than null, so the
        // null fallbacks further down apply only when the repository itself returns null.
        SubsidiaryAccountLastTransactionDto lastTransactionBank = new();
        var totalCashAmounts = 0M;
        SubsidiaryAccountLastTransactionDto lastTransactionCash = new();
        
        if (banksIds.Any())
        {
            totalBankAmounts = await uow.SubsidiaryAccountRepository.GetBalanceAsync(banksIds, currentYear);
            lastTransactionBank = await uow.SubsidiaryAccountRepository.GetLastTransactionAsync(banksIds, currentYear);
        }

        if (cashIds.Any())
        {
            totalCashAmounts = await uow.SubsidiaryAccountRepository.GetBalanceAsync(cashIds, currentYear);
            lastTransactionCash = await uow.SubsidiaryAccountRepository.GetLastTransactionAsync(cashIds, currentYear);
        }

        var today = DateTime.Now;
        var pastMonth = DateTime.Now.AddMonths(-1);
        DateTime fromDate, todate, fromDateStart, toDateEnd;
        // Shamsi logins get their month bounds from Tools.GetDateOfMonth, fed with the system-date
        // form of today and of a day one month back.
        if (_tokenHelper.LoginInfo.DateTimeType == DateTimeType.Shamsi)
        {
            (fromDate, todate) = Tools.GetDateOfMonth(today.GetSystemDate());
            (fromDateStart, toDateEnd) = Tools.GetDateOfMonth(pastMonth.GetSystemDate());
        }
        else
        {
            // Gregorian bounds run from day 1 to the day before the next month's first day, so for
            // a 30-day month todate is day 30, both at midnight.
            fromDate = new DateTime(today.Year, today.Month, 1);
            todate = fromDate.AddMonths(1).AddDays(-1);

            fromDateStart = new DateTime(pastMonth.Year, pastMonth.Month, 1);
            toDateEnd = fromDateStart.AddMonths(1).AddDays(-1);
        }

        var thisMonthSumAmount = await uow.InvoiceRepository.GetSumAmountAsync(fromDate, todate);
        // A this-month sum of 150 against 100 last month gives a SaleGrowPercentage of 150. The
        // ratio times 100 is rounded with Math.Round's default to-even rounding and is not reduced
        // by 100.
        var lastMonthSumAmount = await uow.InvoiceRepository.GetSumAmountAsync(fromDateStart, toDateEnd);

        // Null last transactions fall back to DateTime.MinValue, an empty local date and zero. The
        // growth figure is zero when last month's sum is zero, which avoids dividing by zero.
        var data = new DashBoardDto
        {
            BankAccounts = new DashBoardItem
            {
                Balance = totalBankAmounts, LastTransactionDate = lastTransactionBank?.Date ?? DateTime.MinValue,
                LastTrasactionDateLocal = lastTransactionBank?.Date.GetSystemDate() ?? "", LastTransactionAmount = lastTransactionBank?.Amount ?? decimal.Zero
            },
            CashDesks = new DashBoardItem
            {
                Balance = totalCashAmounts, LastTransactionDate = lastTransactionCash?.Date ?? DateTime.MinValue,
                LastTrasactionDateLocal = lastTransactionCash?.Date.GetSystemDate() ?? "", LastTransactionAmount = lastTransactionCash?.Amount ?? decimal.Zero
            },
            ThisMonthSale = thisMonthSumAmount,
            SaleGrowPercentage = lastMonthSumAmount == decimal.Zero ? decimal.Zero : Math.Round((thisMonthSumAmount * 100M) / lastMonthSumAmount)
        };
        return new BaseCommandResponse<DashBoardDto>
        {
            Data = data
        };
    }
}
