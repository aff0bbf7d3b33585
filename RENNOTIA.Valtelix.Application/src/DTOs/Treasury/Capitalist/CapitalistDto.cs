/*
 * Capitalist read shapes: CapitalistHeaderDto is a flat row with correspondent, type, name,
 * accounts by code and name, remaining amount and an active flag, and CapitalistDto extends it
 * with a Users collection of CodeNameModel.
 */
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;

public class CapitalistHeaderDto {
    public long    Code                        { get; set; }
    public long    CorrespondentCode           { get; set; }
    public string  CorrespondentName           { get; set; }
    public int     TypeCode                    { get; set; }
    public string  TypeName                    { get; set; }
    public string  Name                        { get; set; }
    public string  Summary                     { get; set; }
    public long    SubsidiaryAccountCode       { get; set; }
    public string  SubsidiaryAccountName       { get; set; }
    /// <summary>
    /// Cost center and project accounts are optional, with a nullable id and code, while subsidiary
    /// and detail codes are plain longs.
    /// </summary>
    public long?   CostCenterAccountCode       { get; set; }
    public long?   CostCenterAccountId         { get; set; }
    public string  CostCenterAccountName       { get; set; }
    public long?   ProjectAccountCode          { get; set; }
    public long?   ProjectAccountId            { get; set; }
    public string  ProjectAccountName          { get; set; }
    public long    DetailAccountCode           { get; set; }
    public decimal RemainedAmount              { get; set; }
    public bool    IsActive                    { get; set; }
}

public class CapitalistDto : CapitalistHeaderDto {
    public IEnumerable<CodeNameModel> Users { get; set; }
}
