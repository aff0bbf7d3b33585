/*
 * Adds the same date range, confirmation state and search text to ActionFooterVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.ReferenceDocument;

public sealed class GetReferenceDocumentActionVm : ActionFooterVm
{
    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? ConfirmationState { get; set; }

    public string? SelectionCriteria { get; set; }
}
