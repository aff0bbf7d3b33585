/*
 * Answers GetLanguageListQuery with the full language list loaded through the language repository
 * of the current unit of work.
 */
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Language.Queries;
/// <summary>
/// Returns every language the repository loads, with no filtering or paging.
/// </summary>
public class GetLanguageListQueryHandler : IRequestHandler<GetLanguageListQuery, BaseCommandResponse<IEnumerable<LanguageDto>>>
{

    #region Fields...

    /// <summary>
    /// The only dependency; the handler reads nothing else.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructor

    public GetLanguageListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<IEnumerable<LanguageDto>>> Handle(GetLanguageListQuery request, CancellationToken cancellationToken)
    {
        // The repository result is passed through unchanged as the response data.
        IEnumerable<LanguageDto> dtos = await _unitOfWorkContext.GetUnitOfWork().LanguageRepository.LoadLanguageAsync();

        // The response is built empty and Data is assigned afterwards. No message or failure is
        // ever set here.
        BaseCommandResponse<IEnumerable<LanguageDto>> response = new BaseCommandResponse<IEnumerable<LanguageDto>>();
        response.Data = dtos;

        return response;
    }

    #endregion

}
