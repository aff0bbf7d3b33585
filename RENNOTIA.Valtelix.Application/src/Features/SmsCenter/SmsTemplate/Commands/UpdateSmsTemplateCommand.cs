/*
 * Replaces an SMS template by building a new entity from the request's title, message, event code
 * and code, and passing it to the repository's update. An "Edit" log entry is then written for
 * that code, and true is returned with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;

public class UpdateSmsTemplateCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string Title { get; set; }
    public string Message { get; set; }
    public int EventCode { get; set; }
}

internal sealed class UpdateSmsTemplateCommandHandler : IRequestHandler<UpdateSmsTemplateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateSmsTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateSmsTemplateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Nothing is read from storage first, so all three fields from the request become the
        // template's new values.
        var entity = new Domain.Entities.SmsCenter.SmsTemplate(request.Title, request.Message, request.EventCode, request.Code);
        await unitOfWork.SmsTemplateRepository.UpdateAsync(entity);

        // Runs only after the update completes, and logs the request's code under the "Edit"
        // action tag.
        await unitOfWork.SmsTemplateRepository.InsertLogAsync(_translate.GetValue("ویرایش الگوی پیام"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.SmsTemplateUpdatedSuccessfully };
    }
}
