using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;

public class CreateSmsListCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<SmsParamDto>? List { get; set; }
}

public class CreateSmsListCommandHandler : IRequestHandler<CreateSmsListCommand, BaseCommandResponse<bool>>
{
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;

    public CreateSmsListCommandHandler(IMediator mediator, ITranslate translate)
    {
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreateSmsListCommand request, CancellationToken cancellationToken)
    {
        // Each item becomes its own CreateSmsCommand, awaited one at a time, so messages are
        // queued in list order and an exception from one send ends the loop before later items.
        foreach (var item in request.List)
        {
            await _mediator.Send(new CreateSmsCommand()
            {
                Message = item.Message,
                MobileNo = item.MobileNo
            });
        }

        // Data is true once the loop finishes; the responses of the individual CreateSmsCommand
        // sends are not read.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("پیامک با وضعیت منتظر ارسال ثبت شد"),
        };
    }
}
