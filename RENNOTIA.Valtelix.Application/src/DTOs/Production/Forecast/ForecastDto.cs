namespace RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;

/// <summary>
/// Read model of one production forecast, joining tracking data, the product with its group and
/// unit, and the correspondent. It also holds the supply, waste and production document serials
/// with their prices, the total cost, the fiscal year and the registration date. Dates come both as
/// DateTime and as a local string, and IsCertained has a string title beside it.
/// </summary>
public class ForecastDto
{
    public long Code { get; set; }
    public string TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    public string TrackingDateLocal { get; set; }
    public long? RequestCode { get; set; }
    public long FormulaSerial { get; set; }
    public bool IsCertained { get; set; }
    public string IsCertainedTitle { get; set; }


    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string ProductId { get; set; }
    public string ProductName { get; set; }
    public string ProductGroupName { get; set; }
    public long ProductGroupCode { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public string CorrespondentName { get; set; }
    public long CorrespondentCode { get; set; }
    public decimal Qty { get; set; }
    /// <summary>
    /// QtyRemained is stored next to Qty; this class does not compute it.
    /// </summary>
    public decimal QtyRemained { get; set; }


    public decimal SupplySumPrice { get; set; }
    public string SupplyCorrespondentName { get; set; }
    /// <summary>
    /// The three document serials are nullable, so a forecast can carry any of them or none.
    /// </summary>
    public long? SuppliesDocumentSerial { get; set; }


    public decimal WasteSumPrice { get; set; }
    public string WasteCorrespondentName { get; set; }
    public long? WastesDocumentSerial { get; set; }

    public long? ProductionDocumentSerial { get; set; }
    public decimal ProductionPrice { get; set; }
    public decimal ProductionSumPrice { get; set; }
    public decimal SumCost { get; set; }


    public short FiscalYear { get; set; }
    public DateTime? RegDate { get; set; }
    public string RegDateLocal { get; set; }


    public string Name { get; set; }
    public string FormulaName { get; set; }
    public string Summary { get; set; }
    public long StoreCode { get; set; }
}
