/*
 * Calls the repository's GetMaxIdAsync with a number chosen from the requested level and returns
 * the string it gives back as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;

public class GetMaxDetailAccountGroupIdQuery : IRequest<BaseCommandResponse<string>>
{
    /// <summary>
    /// Non-nullable, so an unset Level takes the enum's default and goes through the same mapping
    /// below.
    /// </summary>
    public DetailAccountLevel Level { get; set; }
}

internal sealed class GetMaxDetailAccountGroupIdQueryHandler : IRequestHandler<GetMaxDetailAccountGroupIdQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxDetailAccountGroupIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetMaxDetailAccountGroupIdQuery request, CancellationToken cancellationToken)
    {
        // Level maps to the argument as Document 992, SystemGenerated 991 and Machine 990, with
        // any other level giving 0. For example, Level Machine calls GetMaxIdAsync(990).
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountGroupRepository.GetMaxIdAsync(request.Level == DetailAccountLevel.Document ? 992 : request.Level == DetailAccountLevel.SystemGenerated ? 991 : request.Level == DetailAccountLevel.Machine ? 990 : 0);

        return new BaseCommandResponse<string> { Data = result };
    }
}
