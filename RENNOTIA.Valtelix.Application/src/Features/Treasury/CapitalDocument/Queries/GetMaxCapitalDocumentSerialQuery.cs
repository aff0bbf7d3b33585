/*
 * Declares a MediatR request that takes no input and is answered with a BaseCommandResponse
 * holding a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

/// <summary>
/// Callers send an empty instance, since there are no fields to set.
/// </summary>
public class GetMaxCapitalDocumentSerialQuery : IRequest<BaseCommandResponse<long>>
{
}
