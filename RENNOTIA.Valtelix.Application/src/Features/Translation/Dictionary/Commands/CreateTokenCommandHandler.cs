/*
 * Inserts the request's tokens through the dictionary repository of the current unit of work. Once
 * that await finishes, it answers with true and a translated success message.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
internal sealed class CreateTokenCommandHandler : IRequestHandler<CreateTokenCommand, BaseCommandResponse<bool>>
{
    #region Fields...

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion Fields...

    #region Constructor...

    public CreateTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion Constructor...

    #region Actions...

    public async Task<BaseCommandResponse<bool>> Handle(CreateTokenCommand request, CancellationToken cancellationToken)
    {
        // The tokens reach the repository unchanged, and this handler checks none of them, so
        // InsertTokenAsync decides how empty or repeated tokens are treated.
        await _unitOfWorkContext.GetUnitOfWork().DictionaryRepository.InsertTokenAsync(request.Tokens);

        BaseCommandResponse<bool> response = new BaseCommandResponse<bool>();
        response.Data = true;
        // The message text is passed through ITranslate.GetValue before it is returned.
        response.Message = _translate.GetValue("با موفقیت ایجاد شد");

        return response;
    }
    #endregion
}
