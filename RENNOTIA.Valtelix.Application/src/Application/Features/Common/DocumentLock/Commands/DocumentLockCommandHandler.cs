/*
 * Locks a document for editing by adding an entry to the in-memory list
 * StaticManager.DocumentLock. The request's SystemName is turned into an object name. Under a
 * process-wide semaphore, the list is then searched for an entry with the same object name,
 * document identity and lock serial. If one exists and its user is still found through
 * GetUserQuery, a translated ApplicationException is thrown; otherwise a new entry with the
 * caller's session, user name, time and lock serial is added and true is returned.
 */
using Application.Contracts.IHelpers;
using Application.Features.General.User.Queries;
using Application.Models;
using Application.Responses;
using Application.Utils;
using MediatR;
using Utils;

namespace Application.Features.Common.DocumentLock.Commands;

internal sealed class DocumentLockCommandHandler : IRequestHandler<DocumentLockCommand, BaseCommandResponse<bool>>
{
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;
    /// <summary>
    /// Static, so every handler instance shares one gate; it makes the search and the Add a single
    /// step, so two concurrent requests cannot both find no entry and both lock the same document.
    /// </summary>
    private static readonly SemaphoreSlim DocumentLockGate = new(1, 1);


    public DocumentLockCommandHandler(ITokenHelper tokenHelper, IMediator mediator, ITranslate translate)
    {
        _tokenHelper = tokenHelper;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DocumentLockCommand request,
        CancellationToken cancellationToken)
    {
        var lockSerial = _tokenHelper.LoginInfo.LockSerial;
        var guid = "835718246666";

        // A login whose lock serial equals this fixed value gets true at once, with no lookup and
        // no list entry.
        if (lockSerial == guid)
        {
            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }


        var systemName = ParseSubSystem(request.SystemName?.ToString());

        var objectName = "";

        // A defined module other than the three named here leaves objectName empty.
        if (systemName != null)
        {
            if (systemName == Domain.Enums.SystemModule.TafsilHesab)
                objectName = "THS_SanadWeb";

            if (systemName == Domain.Enums.SystemModule.Restaurant ||
                systemName == Domain.Enums.SystemModule.Next)
                objectName = "TAn_SanadWeb";

        }
        else
        {
            // Text that is not a defined module number, such as "abc", becomes the object name
            // itself.
            objectName = request.SystemName?.ToString();
        }


        // A cancelled wait throws before the try, so Release is never called for a gate that was
        // not taken.
        await DocumentLockGate.WaitAsync(cancellationToken);
        try
        {
        var lockedDocument = StaticManager.DocumentLock.FirstOrDefault(d =>
            d.ObjectName == objectName
            && d.SanadCode == request.DocumentIdentity.ToString()
            && (d.LockSerial == lockSerial));


        // The match ignores the user name, so an entry left by the same user also blocks; an entry
        // whose user is no longer found stays in the list and a new one is added beside it.
        if (lockedDocument != null)
        {
            var getCheckDocumentLockUser =
                await _mediator.Send(new GetUserQuery { Name = lockedDocument.UserName });
            if (getCheckDocumentLockUser.Data != null)
            {
                throw new ApplicationException(
                    string.Format(
                        _translate.GetValue("این سند توسط کاربر {0} در حال ویرایش می باشد، یا یک تب باز برای این سند وجود دارد"),
                        lockedDocument.UserName));
            }
        }


        var documentLock = new DocumentLockModel
        {
            SessionId = _tokenHelper.LoginInfo.SessionId,
            SanadCode = request.DocumentIdentity.ToStringEmpty(),
            ObjectName = objectName,
            UserName = _tokenHelper.LoginInfo.UserName,
            EnteranceTime = DateTime.Now,
            LockSerial = lockSerial
        };

        if (documentLock != null)
            StaticManager.DocumentLock.Add(documentLock);
        }
        finally
        {
            DocumentLockGate.Release();
        }

        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
    /// <summary>
    /// Returns a module only when the text parses as an int that is a defined SystemModule value;
    /// empty, non-numeric or undefined numbers give null.
    /// </summary>
    private Domain.Enums.SystemModule? ParseSubSystem(string? input)
    {
        if (string.IsNullOrWhiteSpace(input))
            return null;

        if (!int.TryParse(input, out int value))
            return null;

        if (Enum.IsDefined(typeof(Domain.Enums.SystemModule), value))
            return (Domain.Enums.SystemModule)value;

        return null;
    }
}
