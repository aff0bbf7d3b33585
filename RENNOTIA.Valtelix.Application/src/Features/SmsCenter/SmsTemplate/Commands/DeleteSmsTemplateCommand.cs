/*
 * Deletes an SMS template by code, then logs the deletion under the same code and returns true
 * with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;

public class DeleteSmsTemplateCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteSmsTemplateCommandHandler : IRequestHandler<DeleteSmsTemplateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteSmsTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSmsTemplateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.SmsTemplateRepository.DeleteAsync(request.Code);

        // Written only after DeleteAsync completes. A throwing delete therefore leaves no log
        // entry. The code comes from the request because no entity is loaded.
        await unitOfWork.SmsTemplateRepository.InsertLogAsync(_translate.GetValue("حذف الگوی پیام"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.SmsTemplateDeletedSuccessfully };
    }
}
