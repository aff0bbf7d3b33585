/*
 * Request that carries only a book code and expects a true-or-false success flag in its response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

public class DeleteCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
	public int Code { get; set; }
}
