/*
 * Declares a MediatR request that carries a system name, typed as object so any value can be sent,
 * and a numeric document identity, answered with a bool-wrapped response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Common.DocumentLockAggregate;
using System.Runtime.CompilerServices;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Commands;
public class DocumentLockCommand : IRequest<BaseCommandResponse<bool>>
{
    public object SystemName { get; set; }
    public long DocumentIdentity { get; set; }
}
