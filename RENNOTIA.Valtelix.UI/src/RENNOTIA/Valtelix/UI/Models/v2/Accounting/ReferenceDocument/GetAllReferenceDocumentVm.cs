/*
 * Adds the same date range, confirmation state and search text as the reference-document export to
 * FilterModel.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.ReferenceDocument;

public sealed class GetAllReferenceDocumentVm : FilterModel
{
    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? ConfirmationState { get; set; }

    public string? SelectionCriteria { get; set; }
}
