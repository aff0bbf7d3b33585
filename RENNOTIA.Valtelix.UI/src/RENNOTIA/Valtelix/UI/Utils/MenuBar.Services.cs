using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.UI.Utils;

/// <summary>
/// What the menu builders need: the mediator for the document types, the signed-in user's login
/// info (modules, store and cash-desk access) and the translated captions.
/// </summary>
public partial class MenuBar
{
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public MenuBar(IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    {
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
}
