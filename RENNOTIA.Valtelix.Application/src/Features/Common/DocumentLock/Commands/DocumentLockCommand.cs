/*
 * A MediatR request carrying a system name and a document identity, to be answered with a boolean
 * command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Commands;

public class DocumentLockCommand : IRequest<BaseCommandResponse<bool>>
{
    public object SystemName { get; set; } = null!;
    public long DocumentIdentity { get; set; }
}
