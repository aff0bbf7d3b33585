/*
 * Handler class for UpdateWalletKeyCommand; it answers with a boolean command response and holds a
 * unit-of-work context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

internal sealed partial class UpdateWalletKeyCommandHandler : IRequestHandler<UpdateWalletKeyCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
