/*
 * Pairs a balance amount with an end date, held both as a DateTime and as a local date string.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;

public sealed class BankStatementBalanceDto
{
    public decimal Balance { get; set; }
    public string ToDateLocal { get; set; }
    public DateTime ToDate { get; set; }
}
