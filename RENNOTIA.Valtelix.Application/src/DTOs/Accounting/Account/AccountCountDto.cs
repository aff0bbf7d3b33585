/*
 * Holds five counts, one for each account level: group, ledger, subsidiary, detail and detail
 * group. Each count starts at zero.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;

public class AccountCountDto
{
   public long GroupAccountCount { get; set; } = 0;
   public long LedgerAccountCount { get; set; } = 0;
   public long SubsidiaryAccountCount { get; set; } = 0;
   public long DetailAccountCount { get; set; } = 0;
   public long DetailAccountGroupCount { get; set; } = 0;
}
