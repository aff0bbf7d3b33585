namespace RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;

/// <summary>
/// Slim forecast record: formula serial, tracking code, request code, product, unit, quantity,
/// store, document serials, fiscal year, IsCertained flag and correspondent.
/// </summary>
public class ForecastLiteDto
{
    public long Code { get; set; }
    public string Name { get; set; }

    public long FormulaSerial { get; set; }
    public string Summary { get; set; }
    public string TrackingCode { get; set; }
    /// <summary>
    /// A plain long here, so it reads 0 when unset, while ForecastDto holds RequestCode as long?.
    /// </summary>
    public long RequestCode { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public decimal Qty { get; set; }
    public long StoreCode { get; set; }
    public long? WastesDocumentSerial { get; set; }
    public long? SuppliesDocumentSerial { get; set; }
    public long? ProductionDocumentSerial { get; set; }
    public short FiscalYear { get; set; }
    public bool IsCertained { get; set; }
    public string ProductName { get; set; }
    public string ProductId { get; set; }
    public string CorrespondentName { get; set; }
    public long CorrespondentCode { get; set; }
}
