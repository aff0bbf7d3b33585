/*
 * Defines a paged, sortable MediatR query for invoice data summarized by product. It can filter by
 * article codes, department, search text, normal or unnormal output type and zero inventory.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

public class GetAllSummarizedByProductQuery :
    IRequest<BaseCommandResponse<ResultSet<InvoiceSummarizedByProductDto>>>
{
    public string SortField { get; set; } = "Title";
    /// <summary>
    /// With no input, results are sorted by Title in "DSC" order and show the first page of ten
    /// rows.
    /// </summary>
    public string SortOrder { get; set; } = "DSC";
    /// <summary>
    /// Page numbering starts at 0, so 0 is the first page.
    /// </summary>
    public int PageIndex { get; set; } = 0;
    public int PageSize { get; set; } = 10; // Default page size
    public string Filter { get; set; } = "";
    public long[] ArticleCodes { get; set; } = [];
    public long[] UnkArticleCodes { get; set; } = [];
    public long? DepartmentCode { get; set; }
    public string? Search { get; set; }

    // اضافه شده برای تفکیک نوع خروج در هر دسته بندی
    public NormalUnnormalBothType TypeOutput { get; set; } = NormalUnnormalBothType.Both;
    public bool ShowZeroInventory { get; set; } = false;
}
