/*
 * Declares the wallet list request, which carries FilterModel's filter, sort and page fields, and
 * the MediatR handler type that answers it with a unit-of-work context for data access.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;
public class GetAllWalletQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WalletDto>>>
{
};
internal sealed partial class GetAllWalletQueryHandler : IRequestHandler<GetAllWalletQuery, BaseCommandResponse<ResultSet<WalletDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
