/*
 * Carries the settable fields of a document type; DocumentTypeDto returns the same settings plus
 * Code, display names and flags such as IsSale and HasTurnover.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

public class DocumentTypeCommandDto
{
    public string Name { get; set; }
    public string Summary { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// Each account role is given as an optional subsidiary code and, except the correspondent
    /// role, an optional detail code.
    /// </summary>
    public long? CorrespondentSubsidiaryAccountCode { get; set; }
    public long? ActualCostDetailAccountCode { get; set; }
    public long? ActualCostSubsidiaryAccountCode { get; set; }
    public long? InOutDetailAccountCode { get; set; }
    public long? InOutSubsidiaryAccountCode { get; set; }
    public long? InventoryDetailAccountCode { get; set; }
    public long? InventorySubsidiaryAccountCode { get; set; }
    public bool IsBaseCorrespondentChangable { get; set; }
    public bool IsOnlyConfirmedBaseFetchable { get; set; }
    public bool IsBaseRequire { get; set; }
    /// <summary>
    /// Typed int here, while DocumentTypeDto reads BaseTypeCode back as long?.
    /// </summary>
    public int? BaseTypeCode { get; set; }
    public short? TaxPayersInvoiceTemplate { get; set; }
    public short? TaxPayersInvoiceType { get; set; }
    public int ParentCode { get; set; }
    public StateInOut StateInOut { get; set; }
    public bool IsDocumentable { get; set; }
    public bool IsInventoryEffectable { get; set; }
    
}
