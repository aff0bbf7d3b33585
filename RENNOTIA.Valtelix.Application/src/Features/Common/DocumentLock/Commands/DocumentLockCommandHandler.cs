/*
 * Places an in-memory edit lock on a document for the caller's session, user and lock serial. The
 * request's SystemName is first turned into an object name. A lock held under that object name,
 * document id and serial is then looked up, and a new lock is added when the check passes. A
 * static semaphore wraps the lookup and the add, so concurrent requests in the process run them
 * one at a time.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Commands;

internal sealed class DocumentLockCommandHandler : IRequestHandler<DocumentLockCommand, BaseCommandResponse<bool>>
{
    private ITokenHelper _tokenHelper;
    private IMediator _mediator;
    private ITranslate _translate;
    /// <summary>
    /// Shared by all handler instances. With one slot, only one request at a time runs between
    /// WaitAsync and Release, so two requests cannot both miss the lookup and both add a lock.
    /// </summary>
    private static readonly SemaphoreSlim DocumentLockGate = new(1, 1);

    public DocumentLockCommandHandler(ITokenHelper tokenHelper, IMediator mediator, ITranslate translate)
    {
        _tokenHelper = tokenHelper;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DocumentLockCommand request, CancellationToken cancellationToken)
    {
        var lockSerial = _tokenHelper.LoginInfo.LockSerial;


        // For this one fixed serial the handler reports success at once, without checking for or
        // adding a lock.
        if (lockSerial == "835718246666")
            return new BaseCommandResponse<bool> { Data = true };


        SystemModule? subSystem = ParseSubSystem(request.SystemName?.ToString());

        string objectName = "";
        // Defined modules other than Accounting, Restaurant and Next leave objectName empty.
        if (subSystem.HasValue)
        {
            if (subSystem.Value == SystemModule.Accounting)
            {
                objectName = "THS_SanadWeb";
            }
            if (subSystem.Value == SystemModule.Restaurant || subSystem.Value == SystemModule.Next)
            {
                objectName = "TAn_SanadWeb";
            }
        }
        else
        {
            // Non-numeric text, or a number with no SystemModule member, is used as the object
            // name as it stands.
            objectName = request.SystemName?.ToString();
        }

        await DocumentLockGate.WaitAsync(cancellationToken);
        try
        {
        var lockedDocument = StaticManager.DocumentLock.FirstOrDefault(d =>
            d.ObjectName == objectName && d.SanadCode == request.DocumentIdentity.ToString() &&
            d.LockSerial == lockSerial);


        if (lockedDocument != null)
        {

            var userNameResult = await _mediator.Send(new GetUserQuery() { Name = lockedDocument.UserName });
            // An existing lock blocks only when its user name resolves to a user; otherwise the
            // old entry stays and a new lock is still added.
            if (userNameResult.Data != null)
                throw new ApplicationException(string.Format(_translate.GetValue("این سند توسط کاربر {0} در حال ویرایش می باشد، یا یک تب باز برای این سند وجود دارد"), lockedDocument.UserName));

        }
        var lockIfEligible = new DocumentLockModel()
        {
            SessionId = _tokenHelper.LoginInfo.SessionId,
            SanadCode = request.DocumentIdentity.ToStringEmpty(),
            ObjectName = objectName,
            UserName = _tokenHelper.LoginInfo.UserName,
            EnteranceTime = DateTime.Now,
            LockSerial = lockSerial
        };
        StaticManager.DocumentManager.AddLock(lockIfEligible);
        }
        finally
        {
            // Released in finally so that an exception, including the one thrown above, never
            // leaves the gate held.
            DocumentLockGate.Release();
        }

        return new BaseCommandResponse<bool> { Data = true };

    }

    private SystemModule? ParseSubSystem(string input)
    {
        if (string.IsNullOrWhiteSpace(input))
            return null;
        if (!int.TryParse(input, out int result))
            return null;
        if (Enum.IsDefined(typeof(SystemModule), result))
            return (SystemModule)result;
        return null;
    }

}
