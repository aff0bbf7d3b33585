/*
 * Declares a MediatR request for a ChequeOpeningDocumentDto that carries no parameters.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetChequeOpeningDocumentQuery : IRequest<BaseCommandResponse<ChequeOpeningDocumentDto>>
{
}
