/*
 * Declares the parameterless query for a calculated treasury document and the partial handler type
 * that answers it.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

public class CalculateTrsDocumentQuery : IRequest<BaseCommandResponse<TreasuryDocument>>
{
}

internal sealed partial class CalculateTrsDocumentQueryHandler : IRequestHandler<CalculateTrsDocumentQuery, BaseCommandResponse<TreasuryDocument>>
{
}
