using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// Identifies the book to confirm by Code alone.
/// </summary>
public class ConfirmCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

/// <summary>
/// Works over a fiscal year and a date range given as strings, not over a single book.
/// </summary>
public class ConfirmDocCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int FiscalYear { get; set; }
    public string FromDate { get; set; }
    public string ToDate { get; set; }
}
