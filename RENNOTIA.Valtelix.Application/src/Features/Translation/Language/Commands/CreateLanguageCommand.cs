/*
 * Defines the request to add a language, with a short Name and a FullName, and its handler. The
 * handler maps the request to a Gn_Language entity with AutoMapper and inserts it through the
 * language repository of the current unit of work. It then answers with true and a translated
 * success message.
 */
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.Translate;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Language.Commands;

public class CreateLanguageCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// متن کوتاه
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// متن کامل 
    /// </summary>
    public string FullName { get; set; }
}
public class CreateLanguageCommandHandler : IRequestHandler<CreateLanguageCommand, BaseCommandResponse<bool>>
{
    #region Fields...

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    #endregion

    #region Constructor...

    public CreateLanguageCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<bool>> Handle(CreateLanguageCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The AutoMapper profile for this pair of types decides which request fields reach
        // Gn_Language.
        Gn_Language entity = _mapper.Map<Gn_Language>(request);

        // The insert is awaited before the response is built, so a failed insert comes back as an
        // exception and never as a true result.
        await unitOfWork.LanguageRepository.InsertLanguageAsync(entity);


        BaseCommandResponse<bool> response = new BaseCommandResponse<bool>();
        response.Data = true;
        response.Message = _translate.GetValue("زبان با موفقیت ایجاد شد");
        return response;
    }

    #endregion
}
