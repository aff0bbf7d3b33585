/*
 * Builds the mobile menu tree for the current user. All menus are fetched through the mediator and
 * pruned by the user's role limits, and the active items are then grouped as roots, their headers
 * and each header's children. CheckRoleLimitsAsync changes the menu objects in place (IsActive,
 * AddButton, PermissionAction), so it must run before grouping. Admin users skip the pruning.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;

internal sealed class GenerateMenuMobileQueryHandler : IRequestHandler<GenerateMenuMobileQuery, BaseCommandResponse<List<SystemMenuMobileDto>>>
{
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;

    public GenerateMenuMobileQueryHandler(IMediator mediator,
        ITokenHelper tokenHelper)
    {
        #region Props


        _mediator = mediator;
        _tokenHelper = tokenHelper;


        #endregion
    }
    public async Task<BaseCommandResponse<List<SystemMenuMobileDto>>> Handle(GenerateMenuMobileQuery request, CancellationToken cancellationToken)
    {

        request.Menus = (await _mediator.Send(new GetMelroriaMenuQuery())).Data;
        // This replaces Menus with the pruned set, so the grouping below only sees items that
        // CheckRoleLimitsAsync returned.
        request.Menus = await CheckRoleLimitsAsync(request);

        var roots = request.Menus.Where(s => s.IsMain).ToList();
        var headers = request.Menus.Where(s => s.IsHeader).ToList();

        // Any item with a MobileHref counts as a child. It appears only if its ParentID matches a
        // header placed under a root; otherwise it is dropped.
        var childs = request.Menus.Where(s => !string.IsNullOrEmpty(s.MobileHref)).ToList();

        var model = new List<SystemMenuMobileDto>();
        foreach (var parent in roots)
        {
            var item = new SystemMenuMobileDto()
            {
                Parent = parent
            };
            // A header is attached only to the root whose ID equals its ParentID. Headers without
            // such a root never appear.
            foreach (var header in headers.Where(s => s.ParentID == parent.ID).ToList())
            {
                var headerChilds = new List<SystemMenuDto>();
                foreach (var child in childs.Where(s => s.ParentID == header.ID).ToList())
                {
                    headerChilds.Add(child);
                }
                item.Headers.Add(new SystemMenuHeaderMobileDto { Header = header, Childs = headerChilds });
            }

            model.Add(item);
        }

        return new BaseCommandResponse<List<SystemMenuMobileDto>>
        {
            Data = model
        };
    }

    async Task<IEnumerable<SystemMenuDto>> CheckRoleLimitsAsync(GenerateMenuMobileQuery request)
    {
        if (_tokenHelper.LoginInfo.IsAdminUser)
        {
            // Admins get the full list as fetched, without the IsActive filter applied at the end.
            return request.Menus;
        }

        var roleLimits = (await _mediator.Send(new GetRoleLimitsQuery())).Data;
        if (roleLimits is null || roleLimits.Any().Not())
        {
            return request.Menus;
        }

        // Limits whose ItemName is empty or "-1" cover a whole form. Their FormName selects the
        // forms to hide.
        var roleLimitForm = roleLimits.Where(x => x.ItemName.IsEmpty() || x.ItemName == "-1").Select(x => x.FormName);

        if (roleLimitForm is not null && roleLimitForm.Any())
        {
            // Only items with a Href are deactivated. GhIdByCode takes precedence over GhId.
            request.Menus.Where(x => roleLimitForm.Contains(x.GhIdByCode ?? x.GhId) && x.Href.IsNotEmpty()).ToList().ForEach(x =>
            {
                x.IsActive = false;
            });

            // The add button is matched on its GhIdByCode only.
            request.Menus.Where(x => x.AddButton != null && roleLimitForm.Contains(x.AddButton.GhIdByCode)).ToList().ForEach(x =>
            {
                x.AddButton = null;
            });
        }

        foreach (var menu in request.Menus)
        {
            var ghId = menu.GhIdByCode ?? menu.GhId;
            var addGhId = menu.AddButton?.GhIdByCode ?? menu.AddButton?.GhId;
            // Limits that have a real ItemName become actions for this menu's form or its add
            // button's form.
            var menuActions = roleLimits?
                .Where(x => (x.FormName == ghId || x.FormName == addGhId) && x.ItemName.IsNotEmpty() && x.ItemName != "-1")
                .Select(x => new PermissionAction { Id = x.ItemName, Name = x.FormName });

            // Actions are split by "_Add" in FormName. For example, "Orders_Add" goes to the add
            // button and "Orders" stays on the menu.
            menu.PermissionAction = menuActions?.Where(x => x.Name.Contains("_Add").Not()).ToArray();
            if (menu.AddButton != null)
                menu.AddButton.PermissionAction = menuActions?.Where(x => x.Name.Contains("_Add")).ToArray();
        }

        // Activity is recomputed bottom-up: expand items, then headers, then mains. Each stays
        // active only if a direct child is active, so a header whose children were all deactivated
        // goes inactive.
        foreach (var main in request.Menus.Where(c => c.IsMain).ToList())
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

        // This is deferred and is evaluated when Handle enumerates it.
        return request.Menus.Where(x => x.IsActive);
    }
}
