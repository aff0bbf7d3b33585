/*
 * Finds which hall a table belongs to. The handler sends TableCode to the hall repository and
 * returns the hall code it gets back, as a short, inside a response.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetHallByTableCodeQuery : IRequest<BaseCommandResponse<short>>
{
    /// <summary>
    /// This property is not nullable, so an unset value is sent as table code 0. Data is also a
    /// non-nullable short, so the response carries a number rather than null.
    /// </summary>
    public short TableCode { get; set; }
}

internal sealed class GetHallByTableCodeQueryHandler : IRequestHandler<GetHallByTableCodeQuery, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetHallByTableCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<short>> Handle(GetHallByTableCodeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetCodeByTableCodeAsync(request.TableCode);

        return new BaseCommandResponse<short>()
        {
            Data = result
        };
    }
}
