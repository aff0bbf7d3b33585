/*
 * Counts the free tables of one hall. The handler forwards HallCode to the hall repository and
 * returns the count as a short inside a response.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetFreeTableCountQuery : IRequest<BaseCommandResponse<short>>
{
    /// <summary>
    /// This property is not nullable, so a request that omits it asks about hall code 0.
    /// </summary>
    public short HallCode { get; set; }
}

internal sealed class GetFreeTableCountQueryHandler : IRequestHandler<GetFreeTableCountQuery, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetFreeTableCountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<short>> Handle(GetFreeTableCountQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched from the context on each call rather than held by the
        // handler.
        var result = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetFreeTableCountAsync(request.HallCode);

        return new BaseCommandResponse<short>()
        {
            Data = result
        };
    }
}
