/*
 * Creates a language record. The command carries a short name and an optional full name. The
 * handler maps it to a Gn_Language entity with AutoMapper, inserts it through LanguageRepository,
 * and returns true with a translated success message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Language.Commands
{
    public class CreateLanguageCommand :  IRequest<BaseCommandResponse<bool>>
    {

        public string Name { get; set; }
        public string? FullName { get; set; }
       


    }

    public class  CreateLanguageCommandHandler : IRequestHandler<CreateLanguageCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMapper _mapper;
        private readonly ITranslate _translate;

        public CreateLanguageCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mapper = mapper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CreateLanguageCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

           
            // Relies on an AutoMapper mapping from CreateLanguageCommand to Gn_Language being
            // configured; without one, Map throws at run time.
            var entity = _mapper.Map<Gn_Language>(request);
           
             // The insert is awaited before the response is built, so the success result is
             // returned only if the insert completes without throwing.
             await unitOfWork.LanguageRepository.InsertLanguageAsync(entity);
          

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("زبان با موفقیت ایجاد شد")
            };
        }
    }
}
