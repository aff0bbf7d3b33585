/*
 * Holds the unit-of-work context, token helper and translator used by the MediatR handler for
 * OpenPosCashDeskCommand, whose response carries a long.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

#region --- Handler ---
internal sealed partial class OpenPosCashDeskCommandHandler : IRequestHandler<OpenPosCashDeskCommand, BaseCommandResponse<long>>
{
    /// <summary>
    /// The fields are not readonly, so they could be reassigned after construction. The constructor
    /// just stores what it is given.
    /// </summary>
    private IUnitOfWorkContext unitOfWorkContext;
    private ITokenHelper tokenHelper;
    private ITranslate translate;
    public OpenPosCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.tokenHelper = tokenHelper;
        this.translate = translate;
    }
}
#endregion
