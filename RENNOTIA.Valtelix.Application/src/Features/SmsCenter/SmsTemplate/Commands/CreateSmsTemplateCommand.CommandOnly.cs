/*
 * Request that carries the title, message text and event code for a new SMS template, and is
 * answered with a long.
 */
namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;

using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

public class CreateSmsTemplateCommand : IRequest<BaseCommandResponse<long>>
{
    public string Title { get; set; }
    public string Message { get; set; }
    public int EventCode { get; set; }

}
