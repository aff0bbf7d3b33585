/*
 * Describes a parent document type; StateInOut is a plain int here rather than the StateInOut enum
 * the other document type DTOs use.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

public class DocumentTypeParentDto
{
    public int Code { get; set; }
    public string Name { get; set; }
    public int StateInOut { get; set; }
    public bool IsDocumentable { get; set; }
    public bool IsInventoryEffectable { get; set; }
    public bool IsSale { get; set; }
}
