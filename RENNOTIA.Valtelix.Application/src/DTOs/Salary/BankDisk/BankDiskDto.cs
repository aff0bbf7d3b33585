/*
 * Pairs a result set of wage receipt bank rows with an optional list of formatted text lines.
 */
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.BankDisk;

public sealed class BankDiskDto
{
    public IEnumerable<string>? FormatedList { get; set; }

    public ResultSet<WageReceiptBankDto> List { get; set; }
}
