/*
 * Returns the AppBuild string of the extension version, read through the extended repository.
 */
using Application.Contracts.IRepositories;
using Application.DTOs.Extended;
using Application.Responses;
using MediatR;

namespace Application.Features.Common.Database.Queries;

public class GetExtDatabaseVersionQuery : IRequest<BaseCommandResponse<string>>
{
}


internal sealed class GetExtDatabaseVersionQueryHandler : IRequestHandler<GetExtDatabaseVersionQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetExtDatabaseVersionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<string>> Handle(GetExtDatabaseVersionQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        ExtVersionDto result = await unitOfWork.ExtendedRepository.GetExtVersionAsync();
        // Only AppBuild is returned from the version DTO. The other fields of ExtVersionDto are
        // dropped.
        return new BaseCommandResponse<string>() { Data = result.AppBuild };
    }

}
