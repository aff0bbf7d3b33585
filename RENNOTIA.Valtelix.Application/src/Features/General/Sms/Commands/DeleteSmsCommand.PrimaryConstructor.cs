/*
 * Deletes a batch of SMS records in one repository call. It then removes each code from the SMS
 * service's waiting list for the logged-in user's database, and returns true with a translated
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;

public class DeleteSmsCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }
}

internal sealed class DeleteSmsCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ISmsService smsService,
    ITokenHelper tokenHelper)
    : IRequestHandler<DeleteSmsCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ISmsService _smsService = smsService;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSmsCommand request, CancellationToken cancellationToken)
    {
        // The repository delete comes first. If it throws, the waiting list is left untouched.
        await _unitOfWorkContext.GetUnitOfWork().SmsRepository.DeleteAsync(request.Codes);
        foreach (var code in request.Codes)
        {
            // This runs once for each code in Codes, so a repeated code is removed twice. The
            // database name is read from the login info on each pass.
            _smsService.RemoveFromWaitingList(_tokenHelper.LoginInfo.Database, code);
        }

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("پیامک با موفقیت حذف شد"),
        };
    }
}
