/*
 * Describes a bank statement header: its subsidiary and bank detail accounts, item count, pattern
 * code and previous balance, plus the IsReverseDateTime, IsFileOnly and WebServiceUrl settings.
 * Each date is held twice, as a DateTime and as a local string. LastDate and RegDate are nullable,
 * while StartDate is not.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;

public sealed class BankStatementDto
{
     public long Code { get; set; }
        public string SubsidiaryAccountName { get; set; }
        public long SubsidiaryAccountCode { get; set; }
        public string BankDetailAccountName { get; set; }
        public long BankDetailAccountCode { get; set; }
        public long ItemCount { get; set; }
        public long PatternCode { get; set; }
        public decimal PreviousBalance { get; set; }
        public bool IsReverseDateTime { get; set; }
        public bool IsFileOnly { get; set; }
        public string WebServiceUrl { get; set; }

        public DateTime? LastDate { get; set; }
        public string LastDateLocal { get; set; }
        public DateTime StartDate { get; set; }
        public string StartDateLocal { get; set; }
        public DateTime? RegDate { get; set; }
        public string RegDateLocal { get; set; }
}
