/*
 * Returns the names of all cloud databases, exactly as the master repository's
 * GetAllCloudDatabaseAsync gives them.
 */
using Application.Contracts.IRepositories;
using Application.Responses;
using MediatR;

namespace Application.Features.Common.Database.Queries;

public class GetAllCloudDatabasesQuery : IRequest<BaseCommandResponse<IEnumerable<string>>>
{

}

internal sealed class GetAllCloudDatabasesQueryHandler : IRequestHandler<GetAllCloudDatabasesQuery, BaseCommandResponse<IEnumerable<string>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCloudDatabasesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<string>>> Handle(GetAllCloudDatabasesQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No filtering, paging or translation is applied, and Message is left unset.
        var result = await unitOfWork.MasterRepository.GetAllCloudDatabaseAsync();

        return new BaseCommandResponse<IEnumerable<string>>
        {
            Data = result
        };
    }
}
