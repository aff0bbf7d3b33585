/*
 * Fetches modifier detail rows for a set of modifier codes. The handler gets the current unit of
 * work and passes the Codes list unchanged to the modifier repository, then wraps the result as
 * Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Handlers.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;

public class GetDetailModifierQuery : IRequest<BaseCommandResponse<IEnumerable<ModifierDetailDto>>>
{
    public List<short> Codes { get; set; }
}

internal sealed class GetDetailModifierQueryHandler : IRequestHandler<GetDetailModifierQuery,
    BaseCommandResponse<IEnumerable<ModifierDetailDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDetailModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<IEnumerable<ModifierDetailDto>>> Handle(GetDetailModifierQuery request,
        CancellationToken cancellationToken)
    {
        // The list goes to the repository as given, so any handling of null, empty or repeated
        // codes happens there.
        var data = await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetDetailsByIdentityAsync(request.Codes);

        return new BaseCommandResponse<IEnumerable<ModifierDetailDto>>
        {
            Data = data
        };
    }
}
