/*
 * Declares the wallet creation request, which adds nothing to the WalletParamDto fields it
 * inherits and answers with a long, along with the dependencies its handler keeps.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class CreateWalletCommand : WalletParamDto, IRequest<BaseCommandResponse<long>>
{

}

internal sealed partial class CreateWalletCommandHandler : IRequestHandler<CreateWalletCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// Supplies the localized response messages, as in the other wallet handlers.
    /// </summary>
    private readonly ITranslate _translate;
}
