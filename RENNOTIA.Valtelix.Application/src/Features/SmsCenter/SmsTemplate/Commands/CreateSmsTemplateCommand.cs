/*
 * Creates an SMS template from a title, message text and event code. The handler inserts the
 * template, then writes a log entry that records the insert with the new template's code. It
 * returns that code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;

public class CreateSmsTemplateCommand : IRequest<BaseCommandResponse<long>>
{
    public string Title { get; set; }
    public string Message { get; set; }
    public int EventCode { get; set; }
}

internal sealed class CreateSmsTemplateCommandHandler : IRequestHandler<CreateSmsTemplateCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateSmsTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateSmsTemplateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Code 0 is passed for a new template, while the update command passes the existing code
        // here.
        var entity = new Domain.Entities.SmsCenter.SmsTemplate(request.Title, request.Message, request.EventCode, 0L);
        await unitOfWork.SmsTemplateRepository.InsertAsync(entity);

        // Runs after the insert so that entity.Code can be written to the log. The action tag
        // "Ins" marks the log entry as an insert.
        await unitOfWork.SmsTemplateRepository.InsertLogAsync(_translate.GetValue("ایجاد الگوی پیام"), "Ins", entity.Code.ToString());

        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.SmsTemplateCreatedSuccessfully };
    }
}
