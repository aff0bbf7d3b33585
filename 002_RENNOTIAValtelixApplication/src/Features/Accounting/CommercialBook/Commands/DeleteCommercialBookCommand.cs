using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// Identifies the book to delete by Code alone.
/// </summary>
public class DeleteCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
