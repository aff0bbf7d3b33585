/*
 * Answers whether the current lock serial already holds an in-memory edit lock on a given
 * document. The handler turns SystemName into an object name. It then scans the shared
 * StaticManager.DocumentLock collection for an entry matching that name, the document number as
 * text, and the lock serial from the caller's login info. A match yields true plus a translated
 * message naming the user who holds the lock; no match yields false and an empty message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Queries;

public class IsDocumentLockQuery : IRequest<BaseCommandResponse<bool>>
{
    public object SystemName { get; set; } = null!;
    public long DocumentIdentity { get; set; }
}
internal sealed class IsDocumentLockQueryHandler : IRequestHandler<IsDocumentLockQuery, BaseCommandResponse<bool>>
{
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    public IsDocumentLockQueryHandler(ITokenHelper tokenHelper, ITranslate translate)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsDocumentLockQuery request, CancellationToken cancellationToken)
    {
        var lockSerial = _tokenHelper.LoginInfo.LockSerial;
        string objectName = "";
        // A number that is a defined SystemModule value maps to a fixed object name. Anything
        // else, such as "abc", fails TryParse, returns null and is used verbatim in the else
        // branch.
        var subSystem = ParseSubSystem(request.SystemName?.ToString());
        if (subSystem != null)
        {
            if (subSystem == SystemModule.Accounting)
            {
                objectName = "THS_SanadWeb";
            }
            // A defined module other than Accounting, Restaurant or Next leaves objectName at its
            // initial value.
            if (subSystem == SystemModule.Restaurant || subSystem == SystemModule.Next)
            {
                objectName = "TAn_SanadWeb";
            }
        }
        else
        {
            objectName = request.SystemName?.ToString();
        }
        // All three conditions must hold, so a lock held under another serial is not reported.
        // DocumentIdentity is compared as text, so 42 only matches a stored SanadCode of "42".
        var existDoc = StaticManager.DocumentLock.FirstOrDefault(d => d.ObjectName == objectName && d.SanadCode == request.DocumentIdentity.ToString() && d.LockSerial == lockSerial);
        return new BaseCommandResponse<bool>
        {
            Data = existDoc != null,
            Message = existDoc != null ? string.Format(_translate.Format_ThisDocumentByUser_IsBeingEdited, existDoc.UserName) : string.Empty
        };
        // Enum.IsDefined rejects integers that are not members of SystemModule, so an out-of-range
        // number falls back to the raw-name path like any non-numeric text.
        SystemModule? ParseSubSystem(string input)
        {
            if (input.IsEmpty())
                return null;

            if (!int.TryParse(input, out var intValue))
                return null;

            if (Enum.IsDefined(typeof(SystemModule), intValue))
                return (SystemModule)intValue;

            return null;
        }
    }
}
