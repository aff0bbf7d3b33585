/*
 * Stores the online shop settings as four key-value entries in the current unit of work, then
 * returns Data set to true with a message run through ITranslate. DocumentType is written with
 * long.ToString, so 12 becomes "12". The two flags pass through the ToInt extension with -1 as its
 * argument before being turned into text.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

public class SetEshopKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public bool IsActive { get; set; }

    public long DocumentType { get; set; }

    public bool IsNewCorrespondent { get; set; }

    public string? ActivityName { get; set; }
}

internal sealed class SetEshopKeyValueCommandHandler : IRequestHandler<SetEshopKeyValueCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SetEshopKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SetEshopKeyValueCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopDocumentType", request.DocumentType.ToString());
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopIsNewCorrespondent", request.IsNewCorrespondent.ToInt(-1).ToString());
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopIsActive", request.IsActive.ToInt(-1).ToString());
        // ActivityName is passed through unchanged, so a null property reaches SetKeyValueAsync as
        // null rather than as an empty string.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("EshopActivityName", request.ActivityName);

        return new()
        {
            Data = true,
            Message = _translate.GetValue("تنظیمات فروشگاه اینترنتی با موفقیت ثبت شد"),
        };
    }
}
