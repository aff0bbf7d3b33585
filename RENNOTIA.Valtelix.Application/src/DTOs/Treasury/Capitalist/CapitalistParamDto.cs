/*
 * Input for a capitalist: name, correspondent, type, subsidiary account, optional cost center and
 * project references, user ids, summary and active flag.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;

public class CapitalistParamDto {
    public string           Name                   { get; set; }
    public long             CorrespondentCode      { get; set; }
    /// <summary>
    /// TypeCode is a long here but an int on CapitalistHeaderDto, so reading it back needs a
    /// narrowing cast.
    /// </summary>
    public long             TypeCode               { get; set; }
    public long             SubsidiaryAccountCode  { get; set; }
    public long?            CostCenterAccountId    { get; set; }
    public long?            CostCenterAccountCode  { get; set; }
    public long?            ProjectAccountId       { get; set; }
    public long?            ProjectAccountCode     { get; set; }
    public IEnumerable<int> Users                  { get; set; }
    public string           Summary                { get; set; }
    public bool             IsActive               { get; set; }
}
