/*
 * Carries only a summed amount for a capital document action.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;

public class CapitalDocumentActionDto {
    public decimal SumAmount { get; set; }
}
