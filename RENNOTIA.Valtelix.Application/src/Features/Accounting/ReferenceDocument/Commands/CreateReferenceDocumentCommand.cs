using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Validators;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;
/// <summary>
/// CreateReferenceDocumentValidator requires DocumentNumbers to be non-empty. When DateType is
/// ManualDate, it also requires DateLocal to parse to a date inside the fiscal year.
/// </summary>
public class CreateReferenceDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// جدول سند ها
    /// </summary>
    public IEnumerable<long> DocumentNumbers { get; set; } = null!;

    /// <summary>
    /// شرح نمایش در سند مرجع
    /// </summary>
    public string Summary { get; set; } = null!;

    /// <summary>
    /// نوع ذخیره سازی
    /// </summary>
    public ReferenceDocumentSaveType SaveType { get; set; }

    /// <summary>
    /// نحوه ذخیره سازی
    /// </summary>
    public ReferenceDocumentDateType? DateType { get; set; }

    /// <summary>
    /// تاریخ سند مرجع
    /// </summary>
    public string? DateLocal { get; set; }
}
