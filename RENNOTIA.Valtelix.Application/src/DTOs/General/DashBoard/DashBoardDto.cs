/*
 * Dashboard figures: bank account and cash desk summaries, this month's sale and its growth
 * percentage; both summaries may be null.
 */
using RENNOTIA.Shared.Common.Models;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.DashBoard;

public sealed class DashBoardDto
{
    public DashBoardItem BankAccounts { get; set; }

    public DashBoardItem CashDesks { get; set; }

    public decimal ThisMonthSale { get; set; }

    public decimal SaleGrowPercentage { get; set; }
}
