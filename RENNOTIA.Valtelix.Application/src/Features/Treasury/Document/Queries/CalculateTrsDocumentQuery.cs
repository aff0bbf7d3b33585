/*
 * Declares a MediatR request with no properties, answered by a TreasuryDocument wrapped in
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class CalculateTrsDocumentQuery: IRequest<BaseCommandResponse<TreasuryDocument>>
{
   
}
