/*
 * Lists the contents of a given path by delegating to the master repository of the current unit of
 * work; the path, which may be null, is passed on without checks, and the returned entries become
 * the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetPathContentQueryHandler : IRequestHandler<GetPathContentQuery, BaseCommandResponse<IEnumerable<PathContentDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPathContentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<PathContentDto>>> Handle(GetPathContentQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().MasterRepository.GetPathContentAsync(request.Path);
        return new() { Data = data };
    }
}
