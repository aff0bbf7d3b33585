/*
 * Bank account shapes. BankAccountDto is a full read model that carries each linked account both
 * by code and by name. BankAccountItemDto is a compact row that adds POS terminal settings.
 * BankAccountParamDto is the input, and it carries only codes, with no names.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;

public sealed class BankAccountDto {
    public long    Code                              { get; set; }
    public string  Name                              { get; set; }
    public string  Address                           { get; set; }
    public string  Summary                           { get; set; }
    public long    DetailAccountCode                 { get; set; }
    public long    DetailAccountId                   { get; set; }
    public string  DetailAccountName                 { get; set; }
    public long    DetailAccountGroupCode            { get; set; }
    public string  DetailAccountGroupName            { get; set; }
    public long    CashSubsidiaryAccountCode         { get; set; }
    public string  CashSubsidiaryAccountName         { get; set; }
    /// <summary>
    /// Cash, floating-cheque and payable-cheque account codes are non-nullable, while the guarantee
    /// account is optional.
    /// </summary>
    public long    FloatingChequeSubsidiaryAccountCode { get; set; }
    public string  FloatingChequeSubsidiaryAccountName { get; set; }
    public long    PayableChequeSubsidiaryAccountCode  { get; set; }
    public string  PayableChequeSubsidiaryAccountName  { get; set; }
    public long?   GuaranteeSubsidiaryAccountCode       { get; set; }
    public string  GuaranteeSubsidiaryAccountName       { get; set; }
    public short   CurrencyTypeCode                  { get; set; }
    public string  CurrencyTypeName                  { get; set; }
    public bool    IsActive                          { get; set; }
}

public sealed class BankAccountItemDto {
    public long    Code                    { get; set; }
    public string  Name                    { get; set; }
    /// <summary>
    /// CurrencyTypeCode is a long here but a short on BankAccountDto, so copying between them needs
    /// a narrowing cast.
    /// </summary>
    public long    CurrencyTypeCode        { get; set; }
    public string  CurrencyTypeName        { get; set; }
    public long    DetailAccountCode       { get; set; }
    public long    DetailAccountGroupCode  { get; set; }
    /// <summary>
    /// The Pos fields that follow are all strings except PosType, and nothing in this type links
    /// them to IsPos.
    /// </summary>
    public bool    IsPos                   { get; set; }
    public string  PosServerIp             { get; set; }
    public string  PosKey                  { get; set; }
    public int     PosType                 { get; set; }
    public string  PosSerialNo             { get; set; }
    public string  PosTerminalId           { get; set; }
    public string  PosAcceptorId           { get; set; }
    public string  PosIp                   { get; set; }
}

public class BankAccountParamDto {
    public string  Name                              { get; set; }
    /// <summary>
    /// Detail account and group codes are nullable on input but plain longs on BankAccountDto.
    /// </summary>
    public long?   DetailAccountCode               { get; set; }
    public long?   DetailAccountGroupCode          { get; set; }
    public long    CashSubsidiaryAccountCode        { get; set; }
    public long    PayableChequeSubsidiaryAccountCode { get; set; }
    public long    FloatingChequeSubsidiaryAccountCode { get; set; }
    public long?   GuaranteeSubsidiaryAccountCode   { get; set; }
    public string  Address                           { get; set; }
    public string  Summary                           { get; set; }
    /// <summary>
    /// Nullable long here, against a short on BankAccountDto.
    /// </summary>
    public long?   CurrencyTypeCode               { get; set; }
    public bool    IsActive                          { get; set; }
}
