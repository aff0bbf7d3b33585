/*
 * Returns the dictionary entries for one language and picks the source from configuration. The
 * handler reads two flags under the Configuration section. Depending on them, it either asks
 * ITalrozaService for the list or reads it through the unit of work's DictionaryRepository. Both
 * paths end in a List of DictionaryDto, wrapped in a BaseCommandResponse with only Data set.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;


namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Queries
{
   
    public class GetDictionaryListQuery : IRequest<BaseCommandResponse<IEnumerable<DictionaryDto>>>
    {
        public string LanguageName { get; set; }
       
    }

    public partial class GetDictionaryListQueryHandler : IRequestHandler<GetDictionaryListQuery, BaseCommandResponse<IEnumerable<DictionaryDto>>>
    {

        private IUnitOfWorkContext _unitOfWorkContext;
       
        public GetDictionaryListQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService, IConfiguration configuration)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _talrozaService = talrozaService;
            _configuration = configuration;
           
        }

        public async Task<BaseCommandResponse<IEnumerable<DictionaryDto>>> Handle(GetDictionaryListQuery request, CancellationToken cancellationToken)
        {


            // Value is compared with "true" ignoring case, so "True" or "TRUE" turns the flag on,
            // while any other text, such as "1" or "yes", leaves it off. The key must be present:
            // an absent key gives a null Value, and calling Equals on it would throw.
            bool isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
            // IsDemo is read the same way and has the same requirement that its key exist.
            bool isDemo = _configuration.GetSection("Configuration").GetSection("IsDemo").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);

            // Starts empty, but both branches below replace it.
            List<DictionaryDto> dic  = new List<DictionaryDto> ();
            // Either flag sends the read to _talrozaService; only when both are false is the local
            // repository used.
            if (isCloud || isDemo)
            {
               
                // Only the service response's Data is kept and copied into a List, so any message
                // that response carries does not reach the caller.
                dic = (await _talrozaService.GetAllDictionaryAsync(request.LanguageName)).Data.ToList();
            }
            else
            {
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
                // ToList materializes the repository result, so the response holds a concrete list
                // whichever branch ran.
                dic = (await unitOfWork.DictionaryRepository.GetDictionaryListAsync(request.LanguageName)).ToList();
            }
           
            return new BaseCommandResponse<IEnumerable<DictionaryDto>>
            {
                Data = dic
            };
        }
    }
}
