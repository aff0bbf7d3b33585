using AutoMapper;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;


namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands
{
    public class CreateDictionaryCommand : IRequest<BaseCommandResponse<bool>>
    {

        public List<DictionaryDto> DictionaryItems { get; set; }
        public string Language { get; set; }



    }

    /// <summary>
    /// Stores translation entries for one language, either through _talrozaService or in the local
    /// repository.
    /// </summary>
    public class CreateDictionaryCommandHandler : IRequestHandler<CreateDictionaryCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private IMapper _mapper;
        private ITranslate _translate;
        private ITalrozaService _talrozaService;
        private IConfiguration _configuration;

        public CreateDictionaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate, ITalrozaService talrozaService, IConfiguration configuration)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mapper = mapper;
            _translate = translate;
            _talrozaService=talrozaService;
            _configuration=configuration;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CreateDictionaryCommand request, CancellationToken cancellationToken)
        {
            // Only IsCloud picks the target here; IsDemo is not read. The key must exist, because
            // a null Value makes Equals throw.
            bool isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);


            if (isCloud)
            {
                var dics = new List<DictionaryItemParamModel>();
                // Each item is reshaped into DictionaryItemParamModel with only TokenCode and
                // Value (as Translate). A null DictionaryItems throws here.
                foreach(var item in request.DictionaryItems)
                {
                    dics.Add(new DictionaryItemParamModel() { TokenCode= item.TokenCode,Translate = item.Value });
                }
                await _talrozaService.CreateDictionaryAsync(request.Language,dics);
            }
            else
            {
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

                // The local path maps the whole list in one AutoMapper call and inserts it under
                // request.Language.
                var dics = _mapper.Map<List<Gn_Dic>>(request.DictionaryItems);

                await unitOfWork.DictionaryRepository.InsertDictionaryAsync(dics, request.Language);
            }
            // Data is true whenever neither branch threw.
            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("با موفقیت ایجاد شد")
            };
        }
    }
}
