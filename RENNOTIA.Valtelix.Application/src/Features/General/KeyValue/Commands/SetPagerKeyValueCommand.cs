/*
 * Saves the pager number range as two key-value entries, PagerFromNumber and PagerToNumber, each
 * converted with the ToStringEmpty extension, and returns Data true with a message run through
 * ITranslate. Each bound is written on its own; nothing here compares the two or requires either
 * to be set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

public class SetPagerKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public int? FromNumber { get; set; }

    public int? ToNumber { get; set; }
}

internal sealed class SetPagerKeyValueCommandHandler : IRequestHandler<SetPagerKeyValueCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SetPagerKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SetPagerKeyValueCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


        await unitOfWork.KeyValueRepository.SetKeyValueAsync("PagerFromNumber", request.FromNumber.ToStringEmpty());
        // The ! on ToNumber has no runtime effect, so for a null value this line behaves like the
        // one above.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("PagerToNumber", request.ToNumber!.ToStringEmpty());

        return new()
        {
            Data = true,
            Message = _translate.GetValue("تنظیمات پیجر با موفقیت انجام شد"),
        };
    }
}
