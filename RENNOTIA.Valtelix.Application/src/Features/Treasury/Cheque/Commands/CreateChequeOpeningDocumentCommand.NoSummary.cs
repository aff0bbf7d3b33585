/*
 * Adds no members: parameters come from ChequeOpeningDocumentParamDto, and the response carries a
 * long.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public class CreateChequeOpeningDocumentCommand : ChequeOpeningDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
}
