/*
 * Describes one bank statement line with its index, tracking date and code, debit, credit,
 * balance, summary and description. BankStatementCode names the statement the line belongs to, and
 * BankDiscrepancyLinkCode is nullable.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;

public sealed class BankStatementItemDto
{
    public long Code { get; set; }
        public long Index { get; set; }
        public DateTime TrackingDate { get; set; }
        public string TrackingDateLocal { get; set; }
        public string TrackingCode { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal Balance { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }
        public long? BankDiscrepancyLinkCode { get; set; }
        public long BankStatementCode { get; set; }
}
