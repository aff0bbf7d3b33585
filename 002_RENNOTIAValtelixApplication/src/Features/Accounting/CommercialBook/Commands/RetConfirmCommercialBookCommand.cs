using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// Identifies the book by Code alone.
/// </summary>
public class RetConfirmCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
