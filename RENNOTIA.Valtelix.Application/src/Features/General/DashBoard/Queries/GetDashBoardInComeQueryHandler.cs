/*
 * Builds the dashboard's income summary. It loads cash items, splits their codes into bank-linked
 * and non-linked groups, and fetches each non-empty group's balance and last transaction for the
 * login's current year. It then works out this month's and last month's date ranges in the Shamsi
 * or Gregorian calendar, following the login's setting, and sums invoice amounts over each range.
 * Balances, last transactions, this month's sale and a growth percentage go into one DashBoardDto
 * response, with every repository call using the unit of work taken at the start.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.DashBoard;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.DashBoard.Queries
{
    /// <summary>
    /// Carries no parameters, so the year, calendar and dates all come from the login info and the
    /// clock.
    /// </summary>
    public class GetDashBoardInComeQuery : IRequest<BaseCommandResponse<DashBoardDto>>
    {
    }

    internal sealed class GetDashBoardInComeQueryHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper
        )
        : IRequestHandler<GetDashBoardInComeQuery, BaseCommandResponse<DashBoardDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper = tokenHelper;

        public async Task<BaseCommandResponse<DashBoardDto>> Handle(GetDashBoardInComeQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The login's current year, converted by ToShort with -1 as its argument, scopes every
            // balance and last-transaction query below.
            var year = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);


            var result = await unitOfWork.SubsidiaryAccountRepository.GetCashItemsAsync();
            // The two predicates are complements, so each cash item lands in exactly one group.
            // Both are deferred LINQ queries, re-run at each Any() and each repository call.
            var banks = result.Result.Where(x => x.HasBankAccountLink).Select(x => x.Code);
            var caches = result.Result.Where(x => x.HasBankAccountLink.Not()).Select(x => x.Code);
            decimal bankBalance = 0;
            // An empty group keeps a zero balance and this fresh DTO rather than null, so the null
            // fallbacks below apply only when the repository itself returns null.
            var bankLastTransaction = new RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount.SubsidiaryAccountLastTransactionDto();
            decimal cashBalance = 0;
            var cashLastTransaction = new RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount.SubsidiaryAccountLastTransactionDto();
            if (banks.Any())
            {
                bankBalance = await unitOfWork.SubsidiaryAccountRepository.GetBalanceAsync(banks, year);
                bankLastTransaction = await unitOfWork.SubsidiaryAccountRepository.GetLastTransactionAsync(banks, year);
            }

            if (caches.Any())
            {
                cashBalance = await unitOfWork.SubsidiaryAccountRepository.GetBalanceAsync(caches, year);
                cashLastTransaction = await unitOfWork.SubsidiaryAccountRepository.GetLastTransactionAsync(caches, year);
            }

            var dateNow = DateTime.Now;
            // AddMonths clamps the day, so on the 31st of a month this lands on the previous
            // month's last day and never skips a month.
            var datePreviousMonth = DateTime.Now.AddMonths(-1);
            DateTime fromDate;
            DateTime toDate;
            DateTime lastFrom;
            DateTime lastTo;



            if (_tokenHelper.LoginInfo.DateTimeType == DateTimeType.Shamsi)
            {
                (fromDate, toDate) = dateNow.GetSystemDate().GetDateOfMonth();
                (lastFrom, lastTo) = datePreviousMonth.GetSystemDate().GetDateOfMonth();
            }
            else
            {
                // Gregorian ranges run from day 1 to the day before the next month's first. For
                // example, a mid-March run gives 1 to 31 March and, for last month, 1 February to
                // the 28th or 29th.
                fromDate = new DateTime(dateNow.Year, dateNow.Month, 1);
                toDate = fromDate.AddMonths(1).AddDays(-1);
                lastFrom = new DateTime(datePreviousMonth.Year, datePreviousMonth.Month, 1);
                var lastMonth = lastFrom.AddMonths(1);
                lastTo = lastMonth.AddDays(-1);
            }


            // Both sums use the same repository method, so the growth percentage compares like
            // with like.
            var thisMonthSale = await unitOfWork.InvoiceRepository.GetSumAmountAsync(fromDate, toDate);
            var lastMonthSale = await unitOfWork.InvoiceRepository.GetSumAmountAsync(lastFrom, lastTo);


            // A null last transaction falls back to DateTime.MinValue, an empty local date and a
            // zero amount. The percentage is zero when last month's sale is zero, avoiding
            // division by zero; otherwise this*100/last, e.g. 200 this month and 50 last give 400, rounded to a
            // whole number with midpoints to even.
            var dto = new DashBoardDto()
            {
                BankAccounts = new()
                {
                    Balance = bankBalance,
                    LastTransactionDate = bankLastTransaction?.Date ?? DateTime.MinValue,
                    LastTrasactionDateLocal = bankLastTransaction?.Date.GetSystemDate() ?? "",
                    LastTransactionAmount = bankLastTransaction?.Amount ?? 0,
                },
                CashDesks = new()
                {
                    Balance = cashBalance,
                    LastTransactionDate = cashLastTransaction?.Date ?? DateTime.MinValue,
                    LastTrasactionDateLocal = cashLastTransaction?.Date.GetSystemDate() ?? "",
                    LastTransactionAmount = cashLastTransaction?.Amount ?? 0
                },
                ThisMonthSale = thisMonthSale,
                SaleGrowPercentage = lastMonthSale == 0 ? 0 : decimal.Round((thisMonthSale * 100) / lastMonthSale),
            };

            return new BaseCommandResponse<DashBoardDto>()
            {
                Data = dto
            };

        }
    }
}
