using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using System.Runtime.CompilerServices;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Queries;

/// <summary>
/// SystemName is either a module number (an int or a numeric string) or a raw object name.
/// </summary>
public class IsDocumentLockQuery : IRequest<BaseCommandResponse<bool>>
{
    public object SystemName { get; set; }
    public long DocumentIdentity { get; set; }
}

internal sealed class IsDocumentLockQueryHandler(ITokenHelper tokenHelper, ITranslate translate) : IRequestHandler<IsDocumentLockQuery, BaseCommandResponse<bool>>
{
    private ITokenHelper tokenHelper = tokenHelper;
    private ITranslate translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(IsDocumentLockQuery request, CancellationToken cancellationToken)
    {
        var lockSerial = tokenHelper.LoginInfo.LockSerial;
        var objectName = "";

        // A value that parses to a defined SystemModule is mapped to a fixed object name. Any
        // defined module other than Accounting, Restaurant or Cheque leaves objectName empty, and it can
        // then match only entries with an empty name.
        var subSystem = ParseSubSystem(request.SystemName?.ToString());
        if (subSystem != null)
        {
            if (subSystem == SystemModule.Accounting)
            {
                objectName = "THS_SanadWeb";
            }

            if (subSystem == SystemModule.Restaurant || subSystem == SystemModule.Cheque)
            {
                objectName = "TAn_SanadWeb";
            }
        }
        else
        {
            // Non-numeric values and numbers with no SystemModule member are used directly as the
            // object name.
            objectName = request.SystemName?.ToString();
        }
        // A document counts as locked only when the object name, the document id as text and the
        // caller's lock serial all match. Locks held under another serial are not seen.
        var lockedDocument = StaticManager.DocumentLock.FirstOrDefault(d => d.ObjectName == objectName && d.SanadCode == request.DocumentIdentity.ToString() && d.LockSerial == lockSerial);

        var result = new BaseCommandResponse<bool>
        {
            Data = (lockedDocument != null),
            Message = lockedDocument != null ? string.Format(translate.Format_ThisDocumentByUser_IsBeingEdited, lockedDocument.UserName) : string.Empty
        };
        return result;

    }

    /// <summary>
    /// Returns null for empty input, for non-integers and for integers with no SystemModule member.
    /// </summary>
    private SystemModule? ParseSubSystem(string input)
    {
        if (input.IsEmpty())  return null;
        
        if (int.TryParse(input, out var intValue))
        {
            // Check if the integer corresponds to a valid enum value
            if (Enum.IsDefined(typeof(SystemModule), intValue))
            {
                return (SystemModule)intValue;
            }
        }

        return null;
    }
}
