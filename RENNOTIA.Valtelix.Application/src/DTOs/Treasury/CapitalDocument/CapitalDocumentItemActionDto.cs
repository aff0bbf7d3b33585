/*
 * Carries only an amount for a capital document item action.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;

public class CapitalDocumentItemActionDto {
    public decimal Amount { get; set; }
}
