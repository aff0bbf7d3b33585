using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Features.Company.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;


namespace RENNOTIA.Valtelix.Application.Features.Translation.Language.Queries
{
   
    /// <summary>
    /// Takes no parameters; every language is returned.
    /// </summary>
    public class GetLanguageListQuery : IRequest<BaseCommandResponse<IEnumerable<LanguageDto>>>
    {
       
    }

    public class GetLanguageListQueryHandler : IRequestHandler<GetLanguageListQuery, BaseCommandResponse<IEnumerable<LanguageDto>>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetLanguageListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Always reads the local repository and checks no IsCloud or IsDemo setting. The result
        /// has no filtering or paging.
        /// </summary>
        public async Task<BaseCommandResponse<IEnumerable<LanguageDto>>> Handle(GetLanguageListQuery request, CancellationToken cancellationToken)
        {
            var language = await _unitOfWorkContext.GetUnitOfWork().LanguageRepository.LoadLanguageAsync();
           
            return new BaseCommandResponse<IEnumerable<LanguageDto>>
            {
                Data = language
            };
        }
    }
}
