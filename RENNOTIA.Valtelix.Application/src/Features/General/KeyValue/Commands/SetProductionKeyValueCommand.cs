/*
 * Describes the production settings request: six optional document type codes, covering waste,
 * supply and production for both forecast and order, plus one flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

public class SetProductionKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public long? ForecastWasteDocumentTypeCode { get; set; }

    public long? ForecastSupplyDocumentTypeCode { get; set; }

    public long? ForecastProductionDocumentTypeCode { get; set; }

    public long? OrderWasteDocumentTypeCode { get; set; }

    public long? OrderSupplyDocumentTypeCode { get; set; }

    public long? OrderProductionDocumentTypeCode { get; set; }

    /// <summary>
    /// Not nullable, so it stays false unless set.
    /// </summary>
    public bool ProductionOrderNoBase { get; set; }


}
