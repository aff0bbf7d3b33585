/*
 * Describes a document type: its name, movement direction and base model, and whether its
 * documents are posted and affect inventory. It also holds the account codes for the
 * correspondent, actual cost, in/out and inventory, the rules for base documents, and the tax
 * payers' invoice template and type. A parameterless constructor with public setters sits beside a
 * full constructor that copies every argument.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store;

/// <summary>
/// A stock or sale document type, stored in FactorTypes. ParentCode is the base model
/// (CodeMoadel), StateInOut the movement direction (NoeeGardesh); the account codes are the
/// subsidiary (Moain) and detail (Hesab) accounts the documents of this type are posted to.
/// </summary>
[Table("FactorTypes")]
public class DocumentType
{
    public int Code { get; set; }
    /// <summary>
    /// null! only silences nullable warnings. A DocumentType made with the parameterless
    /// constructor still has a null Name until it is set.
    /// </summary>
    public string Name { get; set; } = null!;
    /// <summary>
    /// StateInOut and ParentCode are plain ints, and their allowed values are not defined here.
    /// </summary>
    public int StateInOut { get; set; }
    public bool IsDocumentable { get; set; }
    public bool IsInventoryEffectable { get; set; }
    public string? Summary { get; set; }
    public int ParentCode { get; set; }
    /// <summary>
    /// Each account code is nullable, so a type may leave any of these postings without an account.
    /// </summary>
    public long? CorrespondentSubsidiaryAccountCode { get; set; }
    public long? ActualCostDetailAccountCode { get; set; }
    public long? ActualCostSubsidiaryAccountCode { get; set; }
    public long? InOutDetailAccountCode { get; set; }
    public long? InOutSubsidiaryAccountCode { get; set; }
    public long? InventoryDetailAccountCode { get; set; }
    public long? InventorySubsidiaryAccountCode { get; set; }
    /// <summary>
    /// These three flags and BaseTypeCode are set independently; nothing here requires BaseTypeCode
    /// when IsBaseRequire is true.
    /// </summary>
    public bool IsBaseCorrespondentChangable { get; set; }
    public bool IsOnlyConfirmedBaseFetchable { get; set; }
    public bool IsBaseRequire { get; set; }
    public int? BaseTypeCode { get; set; }
    public short? TaxPayersInvoiceTemplate { get; set; }
    public short? TaxPayersInvoiceType { get; set; }
    /// <summary>
    /// Nullable, so besides true and false a type may have no active state at all.
    /// </summary>
    public bool? IsActive { get; set; }

    /// <summary>
    /// Leaves Code and ParentCode at 0, the bools false and every nullable field null.
    /// </summary>
    public DocumentType()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public DocumentType(string name, int stateInOut, bool isDocumentable, bool isInventoryEffectable,
        string? summary, int parentCode, long? correspondentSubsidiaryAccountCode,
        long? actualCostDetailAccountCode, long? actualCostSubsidiaryAccountCode,
        long? inOutDetailAccountCode, long? inOutSubsidiaryAccountCode,
        long? inventoryDetailAccountCode, long? inventorySubsidiaryAccountCode,
        bool isBaseCorrespondentChangable, bool isOnlyConfirmedBaseFetchable, bool isBaseRequire,
        int? baseTypeCode, short? taxPayersInvoiceTemplate, short? taxPayersInvoiceType,
        bool? isActive, int? code = null)
    {
        Name = name;
        StateInOut = stateInOut;
        IsDocumentable = isDocumentable;
        IsInventoryEffectable = isInventoryEffectable;
        Summary = summary;
        ParentCode = parentCode;
        CorrespondentSubsidiaryAccountCode = correspondentSubsidiaryAccountCode;
        ActualCostDetailAccountCode = actualCostDetailAccountCode;
        ActualCostSubsidiaryAccountCode = actualCostSubsidiaryAccountCode;
        InOutDetailAccountCode = inOutDetailAccountCode;
        InOutSubsidiaryAccountCode = inOutSubsidiaryAccountCode;
        InventoryDetailAccountCode = inventoryDetailAccountCode;
        InventorySubsidiaryAccountCode = inventorySubsidiaryAccountCode;
        IsBaseCorrespondentChangable = isBaseCorrespondentChangable;
        IsOnlyConfirmedBaseFetchable = isOnlyConfirmedBaseFetchable;
        IsBaseRequire = isBaseRequire;
        BaseTypeCode = baseTypeCode;
        TaxPayersInvoiceTemplate = taxPayersInvoiceTemplate;
        TaxPayersInvoiceType = taxPayersInvoiceType;
        IsActive = isActive;
        Code = code ?? 0;
    }
}
