/*
 * Returns a document type with its settings, its parent, its base type and every linked account,
 * each code paired with a name beside it. Fields line up with DocumentTypeCommandDto, plus a few
 * that the command lacks.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

public sealed class DocumentTypeDto
{
    public int Code { get; set; }
    public string Name { get; set; }
    public bool IsInventoryEffectable { get; set; }
    public StateInOut StateInOut { get; set; }
    public int ParentCode { get; set; }
    public string ParentName { get; set; }
    public bool IsDocumentable { get; set; }
    public long? BaseTypeCode { get; set; }
    public string BaseTypeName { get; set; }
    public int? BaseTypeParentCode { get; set; }
    public bool IsBaseCorrespondentChangable { get; set; }
    /// <summary>
    /// IsSale and HasTurnover have no counterpart in DocumentTypeCommandDto, so they can be read
    /// here but not set through that command.
    /// </summary>
    public bool IsSale { get; set; }
    public bool HasTurnover { get; set; }
    public bool IsOnlyConfirmedBaseFetchable { get; set; }
    public string Summary { get; set; }
    /// <summary>
    /// Every account code below is nullable and followed by its matching name.
    /// </summary>
    public long? InventorySubsidiaryAccountCode { get; set; }
    public string InventorySubsidiaryAccountName { get; set; }
    public long? InventoryDetailAccountCode { get; set; }
    public string InventoryDetailAccountName { get; set; }
    public long? InOutSubsidiaryAccountCode { get; set; }
    public string InOutSubsidiaryAccountName { get; set; }
    public long? InOutDetailAccountCode { get; set; }
    public string InOutDetailAccountName { get; set; }
    public long? ActualCostSubsidiaryAccountCode { get; set; }
    public string ActualCostSubsidiaryAccountName { get; set; }
    public long? ActualCostDetailAccountCode { get; set; }
    public string ActualCostDetailAccountName { get; set; }
    public long? CorrespondentSubsidiaryAccountCode { get; set; }
    public string CorrespondentSubsidiaryAccountName { get; set; }
    public bool IsActive { get; set; }
    public bool IsBaseRequire { get; set; }
    public short?  TaxPayersInvoiceType { get; set; }
    public short?  TaxPayersInvoiceTemplate { get; set; }
    
}
