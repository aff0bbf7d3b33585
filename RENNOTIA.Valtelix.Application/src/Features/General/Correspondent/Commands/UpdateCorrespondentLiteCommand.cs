/*
 * Updates a few personal fields of a correspondent identified by code. The handler passes the code
 * and five strings straight to UpdateLiteAsync. It reports Data true with a translated message
 * once that call returns. No field is checked here, so empty or null values reach the repository
 * as they are.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

public class UpdateCorrespondentLiteCommand : IRequest<BaseCommandResponse<bool>>
{

    public long Code { get; set; }

    public string FName { get; set; }
    public string LName { get; set; }
    public string BirthDay { get; set; }
    public string Email { get; set; }
    public string Address { get; set; }

}


internal sealed class UpdateCorrespondentLiteCommandHandler : IRequestHandler<UpdateCorrespondentLiteCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCorrespondentLiteCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentLiteCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Arguments follow the repository's order, not the property order: Address and Email come
        // before BirthDay. Reordering them here would write values into the wrong fields.
        await unitOfWork.CorrespondentRepository.UpdateLiteAsync(
            request.Code, request.FName, request.LName, request.Address, request.Email, request.BirthDay);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("به روز رسانی با موفقیت انجام شد")
        };
    }
}
