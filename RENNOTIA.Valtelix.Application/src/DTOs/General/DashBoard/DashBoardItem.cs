/*
 * One dashboard summary: balance plus the last transaction's amount and date, the date held both
 * as a DateTime and as a local string.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.DashBoard;

public class DashBoardItem
{
    public DateTime LastTransactionDate { get; set; }

    public string LastTrasactionDateLocal { get; set; } = null!;

    public decimal Balance { get; set; }

    public decimal LastTransactionAmount { get; set; }
}
