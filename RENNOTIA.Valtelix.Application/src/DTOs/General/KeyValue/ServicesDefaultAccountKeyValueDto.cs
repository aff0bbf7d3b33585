/*
 * Default service accounts: sale and purchase each get subsidiary, detail, project and cost center
 * account codes, all nullable so any of them can be left unset.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public sealed class ServicesDefaultAccountKeyValueDto
{
    public long? SaleSubsidiaryAccountCode { get; set; }

    public long? SaleDetailAccountCode { get; set; }

    public long? SaleProjectAccountCode { get; set; }

    public long? SaleCostCenterAccountCode { get; set; }

    public long? PurchaseSubsidiaryAccountCode { get; set; }

    public long? PurchaseDetailAccountCode { get; set; }

    public long? PurchaseProjectAccountCode { get; set; }

    public long? PurchaseCostCenterAccountCode { get; set; }
}
