/*
 * Waiting-list read shapes. WaitingListDto groups a sale system, an optional correspondent and a
 * summary with its items. WaitingListHeaderDto is a flat header row with net price, local date and
 * issuer. Each item may carry a collection of modifiers, each with a short code, name and price.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;

public class WaitingListDto {
    /// <summary>
    /// SaleSystemCode is an int here but a byte on WaitingListHeaderDto, so copying it from this
    /// type to the header needs an explicit narrowing cast.
    /// </summary>
    public int                              SaleSystemCode        { get; set; }
    public long?                            CorrespondentCode     { get; set; }
    public string                           Summary               { get; set; }
    public IEnumerable<WaitingListitemDto> Items                 { get; set; }
}

public class WaitingListHeaderDto {
    public long    Code                { get; set; }
    public long?   CorrespondentCode   { get; set; }
    public string  CorrespondentTitle  { get; set; }
    public byte    SaleSystemCode      { get; set; }
    public string  Summary             { get; set; }
    public decimal NetPrice            { get; set; }
    public string  DateLocal           { get; set; }
    public int     IssuerUserCode      { get; set; }
}

/// <summary>
/// Nearly every item field is nullable, so consumers must handle null quantity, prices and product
/// references.
/// </summary>
public class WaitingListitemDto {
    public long      Code                { get; set; }
    public long?     ProductCode         { get; set; }
    public long?     ProductPropertyCode { get; set; }
    public string    ProductId           { get; set; }
    public long?     UnitCode            { get; set; }
    public decimal?  Qty                 { get; set; }
    public string    ProductSerialNumber { get; set; }
    public decimal?  SumPrice            { get; set; }
    public decimal?  Discount            { get; set; }
    public decimal?  Tax                 { get; set; }
    public decimal?  Toll                { get; set; }
    public decimal?  ValueAdded          { get; set; }
    public decimal?  NetPrice            { get; set; }
    /// <summary>
    /// Modifiers is null when unset, not an empty sequence.
    /// </summary>
    public IEnumerable<WaitingListitemModifierDto> Modifiers { get; set; }
}

public class WaitingListitemModifierDto {
    public short   Code  { get; set; }
    public string  Name  { get; set; }
    public decimal Price { get; set; }
}
