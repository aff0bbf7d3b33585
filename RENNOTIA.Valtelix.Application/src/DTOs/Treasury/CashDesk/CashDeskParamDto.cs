/*
 * Input for a cash desk: name, summary, active flag, optional cheque, bounced cheque, cash and
 * guarantee account codes, user ids and an optional type code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;

public class CashDeskParamDto {
    public string          Name                              { get; set; }
    public string          Summary                           { get; set; }
    public bool            IsActive                          { get; set; }
    public long?           ChequeSubsidiaryAccountCode       { get; set; }
    public long?           BouncedChequeSubsidiaryAccountCode{ get; set; }
    public long?           CashSubsidiaryAccountCode         { get; set; }
    public long?           GuaranteeSubsidiaryAccountCode    { get; set; }
    public IEnumerable<int> Users                            { get; set; }
    /// <summary>
    /// IsAllUserCredit sits beside Users, and no rule in this type ties the two together.
    /// </summary>
    public bool            IsAllUserCredit                   { get; set; }
    public int?            TypeCode                          { get; set; }
}
