using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.UI.Services.Base;

/// <summary>
/// The services every v1 API controller hands to its base in one piece: the translated messages
/// and the logged-in user's token (LoginInfo).
/// </summary>
public class BaseApiConfig(ITranslate translate, ITokenHelper tokenHelper)
{
    public ITranslate Translate { get; } = translate;

    public ITokenHelper TokenHelper { get; } = tokenHelper;
}
