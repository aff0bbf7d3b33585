/*
 * Filters a caller-supplied menu list down to what the current user's role limits allow, and
 * attaches per-item permission actions. Admin users get the list back unchanged. For other users
 * the role limits are fetched through the mediator. Limits with no item name hide whole forms, and
 * limits with an item name become permission actions. Activity is then rolled up from leaves to
 * their parents, and only active entries are returned. The request's Menus items are changed in
 * place.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;

public class GenerateMenuDataQuery : IRequest<BaseCommandResponse<IEnumerable<SystemMenuDto>>>
{
    public IEnumerable<SystemMenuDto> Menus    { get; set; } = [];
    public bool                       IsMobile { get; set; } = false;
}

internal sealed class GenerateMenuDataQueryHandler : IRequestHandler<GenerateMenuDataQuery, BaseCommandResponse<IEnumerable<SystemMenuDto>>>
{
    private readonly IMediator    _mediator;
    private readonly ITokenHelper _tokenHelper;

    public GenerateMenuDataQueryHandler(IMediator mediator, ITokenHelper tokenHelper)
    {
        this._mediator    = mediator;
        this._tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<SystemMenuDto>>> Handle(GenerateMenuDataQuery request, CancellationToken cancellationToken)
    {
        request.Menus = await CheckRoleLimitsAsync(request);

        return new()
        {
            Data = request.Menus
        };
    }

    private async Task<IEnumerable<SystemMenuDto>> CheckRoleLimitsAsync(GenerateMenuDataQuery request)
    {
        // Admins skip every step below, so no item is deactivated, no permission action is set and
        // no rollup happens.
        if (this._tokenHelper.LoginInfo.IsAdminUser)
        {
            return request.Menus;
        }

        var roleLimitData = (await this._mediator.Send(new GetRoleLimitsQuery())).Data;

        // With no limits, the list returns exactly as supplied, including items already marked
        // inactive, because the rollup below is skipped too.
        if (roleLimitData == null || !roleLimitData.Any())
        {
            return request.Menus;
        }

        // A limit whose ItemName is empty or "-1" blocks the whole form named by FormName.
        var roleLimitForm = roleLimitData!.Where(x => x.ItemName.IsEmpty() || x.ItemName == "-1").Select(x => x.FormName);

        if (roleLimitForm != null && roleLimitForm.Any())
        {
            // Only entries with an Href (leaves) are deactivated here; entries without one get
            // their state from the rollup below.
            request.Menus.Where(x => roleLimitForm.Contains(x.GhIdByCode ?? x.GhId) && x.Href.IsNotEmpty()).ToList().ForEach(x => x.IsActive = false);
            // Add buttons are matched on their own GhIdByCode alone, and a blocked one is removed
            // by setting it to null.
            request.Menus.Where(x => x.AddButton != null && roleLimitForm.Contains(x.AddButton.GhIdByCode)).ToList().ForEach(x => x.AddButton = null);
        }

        foreach (var item in request.Menus)
        {
            var ghId    = item.GhIdByCode ?? item.GhId;
            var addGhId = item.AddButton?.GhIdByCode ?? item.AddButton?.GhId;

            // Limits with a real ItemName that match either the item or its add button. For
            // example, a FormName of "X_Add" goes to the add button and "X" stays on the item.
            var targetKeys = roleLimitData.Where(x => (x.FormName == ghId || x.FormName == addGhId) && x.ItemName.IsNotEmpty() && x.ItemName != "-1");
            IEnumerable<PermissionAction>? Permission = targetKeys == null ? null : targetKeys.Select(x => new PermissionAction { Id = x.ItemName, Name = x.FormName });

            item.PermissionAction = Permission == null ? null : [.. Permission.Where(x => x.Name.Contains("_Add").Not())];

            if (item.AddButton != null)
            {
                item.AddButton.PermissionAction = Permission == null ? null : [.. Permission.Where(x => x.Name.Contains("_Add"))];
            }
        }

        // Runs bottom-up: expand entries first, then headers, then the main entry, so each parent
        // sees its children's updated state. A parent with no active child, or no child at all,
        // becomes inactive.
        foreach (var main in request.Menus.Where(c => c.IsMain))
        {
            foreach (var header in request.Menus.Where(c => c.ParentID == main.ID).ToList())
            {
                foreach (var expand in request.Menus.Where(c => c.ParentID == header.ID && c.IsExpand).ToList())
                {
                    expand.IsActive = request.Menus.Any(c => c.ParentID == expand.ID && c.IsActive);
                }

                header.IsActive = request.Menus.Any(c => c.ParentID == header.ID && c.IsActive);
            }

            main.IsActive = request.Menus.Any(c => c.ParentID == main.ID && c.IsActive);
        }

        // Lazily filtered; Handle stores this back into request.Menus.
        return request.Menus.Where(x => x.IsActive);
    }
}
