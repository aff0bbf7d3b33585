/*
 * Holds a code length as a short and an account count as a long for each of the five account
 * levels: group, ledger, subsidiary, detail group and detail.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.CodeingSetting;

public class CodeingSettingDto
{
    public short GroupAccountLength { get; set; }
    public long GroupAccountCount { get; set; }
    public short LedgerAccountLength { get; set; }
    public long LedgerAccountCount { get; set; }
    public short SubsidiaryAccountLength { get; set; }
    public long SubsidiaryAccountCount { get; set; }
    public short DetailAccountGroupLength { get; set; }
    public long DetailAccountGroupCount { get; set; }
    public short DetailAccountLength { get; set; }
    public long DetailAccountCount { get; set; }
}
