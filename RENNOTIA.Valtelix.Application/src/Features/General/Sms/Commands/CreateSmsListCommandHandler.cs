/*
 * Fans a list of SMS items out into single commands. For each SmsParamDto the handler builds a
 * CreateSmsCommand with its message and mobile number and sends it through the mediator. It then
 * reports success with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;

public class CreateSmsListCommandHandler : IRequestHandler<CreateSmsListCommand, BaseCommandResponse<bool>>
{
    private IMediator _mediator;
    private ITranslate _translate;

    public CreateSmsListCommandHandler(IMediator mediator, ITranslate translate)
    {
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreateSmsListCommand request, CancellationToken cancellationToken)
    {
        foreach (SmsParamDto item in request.List)
        {
            var command = new CreateSmsCommand()
            {
                Message = item.Message,
                MobileNo = item.MobileNo,
            };

            // Each send is awaited one at a time, in list order. The per-item responses are not
            // inspected, so Data is true whenever the loop finishes without an exception.
            await _mediator.Send(command);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("پیامک با وضعیت منتظر ارسال ثبت شد")
        };
    }
}
