using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

/// <summary>
/// Code is required here, unlike on create, because it identifies the book being replaced.
/// </summary>
public partial class UpdateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse<bool>>
{
}
