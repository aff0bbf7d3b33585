/*
 * Holds only the readonly unit-of-work context field of the partial e-mail key-value command
 * handler, so it can be assigned only in a constructor of this class.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

internal sealed partial class SetEmailKeyValueCommandHandler : IRequestHandler<SetEmailKeyValueCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
}
