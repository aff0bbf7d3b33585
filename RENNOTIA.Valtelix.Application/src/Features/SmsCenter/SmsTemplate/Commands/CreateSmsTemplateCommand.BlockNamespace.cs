/*
 * MediatR request carrying the title, message text and event code for a new SMS template; it is
 * answered with a BaseCommandResponse wrapping a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands
{
    public class CreateSmsTemplateCommand : IRequest<BaseCommandResponse<long>>
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public int EventCode { get; set; }
    }
}
