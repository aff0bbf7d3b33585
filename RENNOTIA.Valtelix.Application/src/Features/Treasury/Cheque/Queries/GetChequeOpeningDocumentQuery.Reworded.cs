/*
 * Declares a request without parameters for a cheque opening document, answered in a command
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetChequeOpeningDocumentQuery : IRequest<BaseCommandResponse<ChequeOpeningDocumentDto>>
{
}
