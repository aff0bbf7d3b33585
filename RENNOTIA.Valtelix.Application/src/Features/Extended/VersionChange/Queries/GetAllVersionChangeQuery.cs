/*
 * Lists version change records for one subsystem: the handler asks the extended repository of the
 * context's unit of work for them and returns the result set as the response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.VersionChange.Queries;

public class GetAllVersionChangeQuery : IRequest<BaseCommandResponse<ResultSet<VersionChangeDto>>>
{
    /// <summary>
    /// Passed unchanged to the repository as its filter; if the caller never sets it, the enum's
    /// zero value is sent.
    /// </summary>
    public ValtelixModule SubSystem { get; set; }
}

internal sealed class GetAllVersionChangeQueryHandler : IRequestHandler<GetAllVersionChangeQuery, BaseCommandResponse<ResultSet<VersionChangeDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetAllVersionChangeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<VersionChangeDto>>> Handle(GetAllVersionChangeQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetAllVersionChangeAsync(request.SubSystem);
        // Only Data is assigned, so any other response members keep their defaults.
        return new BaseCommandResponse<ResultSet<VersionChangeDto>>()
        {
            Data = result
        };
    }
}
