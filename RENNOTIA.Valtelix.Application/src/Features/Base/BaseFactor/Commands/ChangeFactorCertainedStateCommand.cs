/*
 * Defines a MediatR request that carries a set of factor serials and a target certained flag and
 * is answered with a boolean response, plus a handler whose constructor captures a unit-of-work
 * context, a token helper and a translator for use when it handles that request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

public class ChangeFactorCertainedStateCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// The null-forgiving initializer only silences nullability warnings, so callers must assign
    /// this before sending the command.
    /// </summary>
    public IEnumerable<long> Serials { get; set; } = null!;
    public bool IsCertained { get; set; }
}

internal sealed partial class ChangeFactorStateCommandHandler : IRequestHandler<ChangeFactorCertainedStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public ChangeFactorStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
}
