using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

/// <summary>
/// Production settings: a nullable document type code for waste, supply and production under both
/// forecast and order, left null when unset, plus the ProductionOrderNoBase flag.
/// </summary>
public class ProductionKeyValueDto
{
    public long? ForecastWasteDocumentTypeCode { get; set; }

    public long? ForecastSupplyDocumentTypeCode { get; set; }

    public long? ForecastProductionDocumentTypeCode { get; set; }

    public long? OrderWasteDocumentTypeCode { get; set; }

    public long? OrderSupplyDocumentTypeCode { get; set; }

    public long? OrderProductionDocumentTypeCode { get; set; }

    public bool ProductionOrderNoBase { get; set; }
}
