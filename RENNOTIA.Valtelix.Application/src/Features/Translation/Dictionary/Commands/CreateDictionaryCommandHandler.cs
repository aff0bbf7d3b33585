/*
 * Saves translated dictionary entries for one language and answers with true and a translated
 * success message. The Configuration:IsCloud setting picks the route on each call. One route
 * copies the entries into DictionaryItemParamModel objects and sends them through ITalrozaService.
 * The other maps them to Gn_Dic entities and inserts them through the dictionary repository of the
 * current unit of work.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using Microsoft.Extensions.Configuration;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
public class CreateDictionaryCommandHandler : IRequestHandler<CreateDictionaryCommand, BaseCommandResponse<bool>>
{
    #region Fields...

    private IUnitOfWorkContext _unitOfWorkContext;
    private IMapper _mapper;
    private readonly ITranslate _translate;
    private readonly ITalrozaService _talrozaService;
    private readonly IConfiguration _configuration;
    #endregion

    #region Constructor...

    public CreateDictionaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate,
        ITalrozaService talrozaService,
        IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
        _talrozaService = talrozaService;
        _configuration = configuration;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<bool>> Handle(CreateDictionaryCommand request, CancellationToken cancellationToken)
    {
        // Only the text "true", in any letter case, selects the service route; any other value,
        // such as "false", stores the entries locally. The key has to exist, since its Value is
        // compared without a null check.
        if (_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {
            var items = new List<DictionaryItemParamModel>();
            // Builds the service payload with one model per entry, so an empty DictionaryItems
            // list sends an empty list to the service.
            foreach (var item in request.DictionaryItems)
            {
                items.Add(new DictionaryItemParamModel() { TokenCode = item.TokenCode, Translate = item.Value });
            }

            await _talrozaService.CreateDictionaryAsync(request.Language, items);
        }
        else
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The AutoMapper profile decides which item fields reach Gn_Dic, and the language is
            // passed to the insert separately.
            List<Domain.Entities.Translate.Gn_Dic> entities = _mapper.Map<List<Domain.Entities.Translate.Gn_Dic>>(request.DictionaryItems);

            await unitOfWork.DictionaryRepository.InsertDictionaryAsync(entities, request.Language);

        }
        BaseCommandResponse<bool> response = new BaseCommandResponse<bool>();
        response.Data = true;
        response.Message = _translate.GetValue("با موفقیت ایجاد شد");

        return response;
    }

    #endregion
}
