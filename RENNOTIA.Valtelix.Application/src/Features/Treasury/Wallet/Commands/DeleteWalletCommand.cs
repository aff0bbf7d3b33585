/*
 * Declares the wallet deletion request, which names its target by Code alone and answers with a
 * bool, along with the fields its handler keeps.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class DeleteWalletCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code selects the wallet, as in the other wallet commands.
    /// </summary>
    public long Code { get; set; }

}

internal sealed partial class DeleteWalletCommandHandler : IRequestHandler<DeleteWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
}
