/*
 * Deletes SMS records by code and drops them from the SMS service's waiting list. The handler
 * deletes all codes through the repository in one call, then removes each code from the waiting
 * list of the logged-in user's database. It returns true with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;

public class DeleteSmsCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }
}

internal sealed class DeleteSmsCommandHandler : IRequestHandler<DeleteSmsCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ISmsService _smsService;
    private readonly ITokenHelper _tokenHelper;

    public DeleteSmsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ISmsService smsService,ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _smsService = smsService;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSmsCommand request, CancellationToken cancellationToken)
    {
        var db = _unitOfWorkContext.GetUnitOfWork();
        // The repository delete runs first, so if it throws, no waiting-list entry is removed.
        await db.SmsRepository.DeleteAsync(request.Codes);

        foreach (var code in request.Codes)
        {
            // The waiting list is addressed by LoginInfo.Database, so entries are removed only
            // under the caller's database name.
            _smsService.RemoveFromWaitingList(_tokenHelper.LoginInfo.Database, code);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("پیامک با موفقیت حذف شد")
        };
    }
}
