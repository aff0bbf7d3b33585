/*
 * Saves five correspondent validation switches from the request into the key-value store and
 * answers with a message run through ITranslate. The handler takes the current unit of work from
 * the context and writes the keys one after another, each awaited before the next starts. A true
 * flag is written as "1" and a false one as an empty string, never as "0".
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

public class SetCorrespondentKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public bool IsNationalIdRequired { get; set; }
    public bool IsAllowDuplicatedNationalId { get; set; }
    public bool IsMobileNoRequired { get; set; }
    public bool IsAllowDuplicateMobileNo { get; set; }
    public bool IsAllowDuplicateTel { get; set; }

}

internal sealed class SetCorrespondentKeyValueCommandHandler : IRequestHandler<SetCorrespondentKeyValueCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SetCorrespondentKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SetCorrespondentKeyValueCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Key names do not follow the property names, so match them by hand: IsNationalIdRequired
        // goes to RequiredCorrespondentId, and IsAllowDuplicatedNationalId goes to
        // AllowDuplicateCorrespondentId.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("RequiredCorrespondentMobileNo", request.IsMobileNoRequired ? "1" : "");
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("RequiredCorrespondentId", request.IsNationalIdRequired ? "1" : "");
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("AllowDuplicateCorrespondentMobileNo", request.IsAllowDuplicateMobileNo ? "1" : "");
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("AllowDuplicateCorrespondentTel", request.IsAllowDuplicateTel ? "1" : "");
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("AllowDuplicateCorrespondentId", request.IsAllowDuplicatedNationalId ? "1" : "");
        return new()
        {
            Message = _translate.GetValue("تنظیمات اشخاص انجام شد"),
        };
    }
}
