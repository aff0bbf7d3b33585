/*
 * Declares the unit-of-work source, token helper and translator read by the other parts of the
 * partial ChangeFactorItemCancelledBaseStateCommandHandler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

internal sealed partial class ChangeFactorItemCancelledBaseStateCommandHandler : IRequestHandler<ChangeFactorItemCancelledBaseStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
}
