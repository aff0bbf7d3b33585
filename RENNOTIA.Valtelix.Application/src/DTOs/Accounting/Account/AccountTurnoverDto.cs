/*
 * Describes one account row of a turnover report with the same account and amount fields as
 * AccountTurnoverByCurrencyDto, but without the currency, summary, index or tracking fields.
 * Detail, cost center and project levels are nullable, while the subsidiary, ledger and group
 * codes are not. Each Print attribute holds a JSON array naming the Articls4 report and the column
 * the property maps to.
 */
using RENNOTIA.Valtelix.Application.Attribute;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;

public sealed class AccountTurnoverDto
{
        /// <summary>
        /// The argument is a JSON array inside a C# string, so its inner quotes are escaped; a
        /// property mapped to several reports gets several objects in the array.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Hasab_No\"}]")]
        public long? DetailAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"IDTf4\"}]")]
        public long? DetailAccountId { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"NameHesab_No\"}]")]
        public string DetailAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"MHazineh_No\"}]")]
        public long? CostCenterAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"IDMHazineh\"}]")]
        public long? CostCenterAccountId { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"NameMHazineh\"}]")]
        public string CostCenterAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Project_No\"}]")]
        public long? ProjectAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"IdProject\"}]")]
        public long? ProjectAccountId { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"NameProject\"}]")]
        public string ProjectAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Code\"}]")]
        public long SubsidiaryAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Name\"}]")]
        public string SubsidiaryAccountName { get; set; }

        /// <summary>
        /// This is the one property without a Print attribute, so it has no Articls4 column.
        /// </summary>
        public byte SubsidiaryAccountBalanceType { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"KCode\"}]")]
        public long LedgerAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"KName\"}]")]
        public string LedgerAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"GCode\"}]")]
        public long GroupAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Gname\"}]")]
        public string GroupAccountName { get; set; }

        /// <summary>
        /// Balances and turnovers map to separate columns: MbD and MbS for the debit and credit
        /// balances, Badahkar and Bastankar for the turnovers.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"MbD\"}]")]
        public decimal DebitBalance { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"MbS\"}]")]
        public decimal CreditBalance { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Badahkar\"}]")]
        public decimal DebitTurnover { get; set; }

        [Print("[{\"ReportName\":\"Articls4\",\"ColumnName\":\"Bastankar\"}]")]
        public decimal CreditTurnover { get; set; }
}
