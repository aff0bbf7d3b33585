/*
 * Answers a MediatR request for the dictionary entries of one language. The handler asks the
 * context for a unit of work, reads the list through its dictionary repository and wraps the
 * result in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Queries;

public sealed class GetTokenListQuery : IRequest<BaseCommandResponse<IEnumerable<DictionaryDto>>>
{
    /// <summary>
    /// Passed unchanged to the repository as the language to look up.
    /// </summary>
    public string LanguageName { get; set; }
}

internal sealed class GetTokenListQueryHandler : IRequestHandler<GetTokenListQuery, BaseCommandResponse<IEnumerable<DictionaryDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetTokenListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DictionaryDto>>> Handle(GetTokenListQuery request, CancellationToken cancellationToken)
    {
        // A unit of work is obtained from the context on each call rather than held in a field.
        var list = await _unitOfWorkContext.GetUnitOfWork().DictionaryRepository.GetDictionaryListAsync(request.LanguageName);
        // Only Data is set, so every other response property keeps its default value.
        return new BaseCommandResponse<IEnumerable<DictionaryDto>> { Data = list };
    }
}
