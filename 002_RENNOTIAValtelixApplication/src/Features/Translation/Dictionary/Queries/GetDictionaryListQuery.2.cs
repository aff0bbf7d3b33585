using System.Collections.Generic;
using System.Linq;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IServices;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Queries;

public class GetDictionaryListQuery : IRequest<BaseCommandResponse<IEnumerable<DictionaryDto>>>
{
    public string LanguageName { get; set; }
}
/// <summary>
/// Lists dictionary entries for one language, from the cloud service or the local database
/// depending on configuration.
/// </summary>
public class GetDictionaryListQueryHandler : IRequestHandler<GetDictionaryListQuery, BaseCommandResponse<IEnumerable<DictionaryDto>>>
{
    #region Fields...

    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITalrozaService _talrozaService;
    private readonly Microsoft.Extensions.Configuration.IConfiguration _configuration;


    #endregion

    #region Actions...

    public GetDictionaryListQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService, Microsoft.Extensions.Configuration.IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _talrozaService = talrozaService;
        _configuration = configuration;
    }

    public async Task<BaseCommandResponse<IEnumerable<DictionaryDto>>> Handle(GetDictionaryListQuery request, CancellationToken cancellationToken)
    {
        // Both settings are read with Value.Equals, so a missing IsCloud or IsDemo entry throws
        // instead of counting as false.
        bool isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        bool isDemo = _configuration.GetSection("Configuration").GetSection("IsDemo").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        var items = new List<DictionaryDto>();
        // Demo mode reads from the cloud service too, though dictionary creation checks IsCloud
        // alone.
        if (isCloud || isDemo)
        {
            // Only the Data of the service response is used; the service's own messages are
            // dropped.
            items = (await _talrozaService.GetAllDictionaryAsync(request.LanguageName)).Data.ToList();
        }
        else
            items = (await _unitOfWorkContext.GetUnitOfWork().DictionaryRepository.GetDictionaryListAsync(request.LanguageName)).ToList();

        return new BaseCommandResponse<IEnumerable<DictionaryDto>>
        {
            Data = items
        };
    }

    #endregion

}
