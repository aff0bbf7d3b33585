/*
 * Exposes the current login info and replaces it from an untyped object.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IHelpers;

public interface ITokenHelper
{
    TGn_LoginInfo LoginInfo { get; }

    void ChangeToken(object loginInfo);
}
