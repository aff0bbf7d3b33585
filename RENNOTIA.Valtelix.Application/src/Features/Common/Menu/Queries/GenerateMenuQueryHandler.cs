/*
 * Turns the request's flat list of menu records into one HTML string of nested list items for the
 * navigation bar, as either desktop fly-out panels or mobile dropdowns. Handle first passes the
 * list through CheckRoleLimitsAsync. For non-admin users with role limits, that step deactivates
 * blocked forms, drops blocked add buttons and attaches item-level permission actions. It then
 * rolls activity up from leaves to main menus and keeps only active items. Each main menu becomes
 * one top-level item whose body comes from CreateValtelixSubMenus, which walks the tree by
 * ParentID and renders rows through GetRowMenu.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;

internal sealed class GenerateMenuQueryHandler : IRequestHandler<GenerateMenuQuery, BaseCommandResponse<string?>>
{
    /// <summary>
    /// Used only to send GetRoleLimitsQuery for the current user's role limits.
    /// </summary>
    private readonly IMediator _mediator;
    /// <summary>
    /// Supplies the login info: the admin flag that bypasses role limits and the active module that
    /// picks the main-menu icon folder.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;

    public GenerateMenuQueryHandler(IMediator mediator, ITokenHelper tokenHelper)
    {
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }
    
    public async Task<BaseCommandResponse<string?>> Handle(GenerateMenuQuery request, CancellationToken cancellationToken)
    {
        // Filtering must run before rendering because it replaces request.Menus with the filtered
        // items, so every later lookup by ParentID sees the filtered tree.
        request.Menus = await CheckRoleLimitsAsync(request);
        var sb = new StringBuilder();
        // Starts at 1 and rises once per main menu; on desktop the same number is both the div id
        // and the openSubMenu argument, which keeps the two paired.
        var counter = 1;
        var mainmenus = request.Menus.Where(m => m.IsMain).ToList();
        var activeModule = _tokenHelper.LoginInfo.ActiveModule;
        string baseUrl = "img/pages/menu/";
        // Only main-menu icons use this module folder; submenu and row icons always come from
        // img/pages/menu/.
        if (activeModule == ValtelixModule.Meldevik) baseUrl += "meldevik/";

        if (mainmenus.Count > 0)
        {
            foreach (var main in mainmenus)
            {
                if (request.IsMobile)
                {
                    sb.Append($"<li class='dropdown'><a href='#' data-title='فعال‌سازی با ارتقا قفل' class='dropdown-toggle' data-toggle='dropdown' role='button' aria-haspopup='true' aria-expanded='false'><span class='caret' style='margin-left: 12px;'></span>{main.Caption}</a>");
                    // Each main menu gets a fresh builder, so the returned string holds only that
                    // main menu's subtree.
                    sb.Append(CreateValtelixSubMenus(request.Menus, main.ID, new StringBuilder(), request.IsMobile));
                    sb.Append("</li>");
                }
                else
                {
                    sb.Append("<li ><div id='" + counter + @"'  class='menu-div animate' data-title='فعال‌سازی با ارتقا قفل' onclick='openSubMenu(" + counter + @")'><div class='desc animate effectOutMenu'>");
                    sb.Append(CreateValtelixSubMenus(request.Menus, main.ID, new StringBuilder(), request.IsMobile));
                    sb.Append("</div>");
                    // Icons are emitted only for positive ids: IconId 7 gives
                    // img/pages/menu/7.svg, or img/pages/menu/meldevik/7.svg in that module.
                    if (main.IconId > 0)
                        sb.Append($"<img src='{baseUrl}{main.IconId}.svg' data-title='فعال‌سازی با ارتقا قفل' class='svg icon {(main.EnabledTechnicalCode ? "" : "disabled-item")}' style='fill:#fff;'/>");
                    sb.Append($"<span data-title='فعال‌سازی با ارتقا قفل' class='title {(main.EnabledTechnicalCode ? "" : "disabled-item")}'>{main.Caption} </span></div><div style='width:64px;padding: 0;height:1px;display:block; '></div>");
                    sb.Append("</li>");
                }
                counter++;
            }
        }
        // An empty or fully filtered list yields an empty string, not null.
        return new BaseCommandResponse<string?> { Data = sb.ToString() };


    }
    /// <summary>
    /// Appends one list for the children of id to sb and returns the builder's whole contents. On
    /// desktop, headers become labelled groups by recursing into the same builder, expand items
    /// become collapsible blocks and other items become rows.
    /// </summary>
    private static string CreateValtelixSubMenus(IEnumerable<SystemMenuDto> menusAll, long id, StringBuilder sb, bool isMobile)
    {
        if (isMobile)
            sb.Append("<ul class='dropdown-menu'>");
        else
            sb.Append("<ul class='sub-menu filter-menu-search'>");
        var menus = menusAll.Where(m => m.ParentID == id).ToList();
        if (isMobile)
            menus = menusAll.Where(x => menus.Select(m => m.ID).Contains(x.ParentID)).ToList();
        foreach (var item in menus)
        {
            if (item.IsHeader)
            {
                if (!isMobile)
                {
                    sb.Append($"<li class='level1-menu' data-container='body' data-title='فعال‌سازی با ارتقا قفل' data-placement='left' data-html='true'><label class='title-submenu-l1'>{item.Caption}</label>");
                    // The recursion writes into the shared builder, so its return value is not
                    // needed and the nested list lands inside this li.
                    CreateValtelixSubMenus(menusAll, item.ID, sb, isMobile);
                    sb.Append("</li>");
                }

            }
            else if (item.IsExpand)
            {
                // Only one level below an expand item is rendered; children of those rows are not
                // walked.
                var submenus = menusAll.Where(x => x.ParentID == item.ID).ToList();
                if (!isMobile)
                {
                    sb.Append("<li><div class='div-expand'>");
                    if (item.IconId > 0)
                        sb.Append($"<img src='img/pages/menu/{item.IconId}.svg' data-title='فعال‌سازی با ارتقا قفل' class='svg icon-submenu {(item.EnabledTechnicalCode ? "" : "disabled-item")}' />");
                    sb.Append($"{item.Caption}<img class='ico-expand' src='img/pages/menu/expand.svg'></div>");
                    sb.Append("<ul class='sub-menu filter-menu-search' style='display:none;'>");
                }
                foreach (var sub in submenus)
                    sb.Append(GetRowMenu(isMobile, sub, !isMobile));
                if (!isMobile)
                {
                    sb.Append("</ul>");
                    sb.Append("</li>");
                }

            }
            else
                sb.Append(GetRowMenu(isMobile, item, false));
        }

        sb.Append("</ul>");
        return sb.ToString();
    }
    /// <summary>
    /// Builds one row: a mobile anchor, or a desktop level2 item with an optional add button.
    /// OpenInTabPage has three states: true opens a tab, false opens a modal with the item's width
    /// and height, and null opens a new page. Each script also calls addToCookieLastForm. Single
    /// quotes are removed from captions because they sit inside single-quoted script arguments.
    /// </summary>
    private static string GetRowMenu(bool isMobile, SystemMenuDto item, bool isChildExpand)
    {
        var onclick = "";
        var ghid = "";
        if (item.GhId.IsNotEmpty())
        {
            ghid = item.GhIdByCode ?? item.GhId;
            // This changes the DTO's own Href: '/Sales/List' with GhIdByCode 'S1' becomes
            // '/Sales/List?ghid=S1', and '/Sales/List?x=2' becomes '/Sales/List?x=2&ghid=S1'.
            item.Href += (item.Href.Contains("?") ? "&" : "?") + "ghid=" + ghid;
        }
        string imgAction = "";
        // Checked after ghid is appended: an empty Href becomes '?ghid=S1', whose path before '?'
        // is blank, so the row is still marked disabled-item.
        string disable = item.Href.IsNotEmpty() && item.Href.Split('?')[0].Trim() != "" ? "" : "disabled-item";
        if (item.IconId > 0)
            imgAction = $"img/pages/menu/{item.IconId}.svg";
        if (item.OpenInTabPage == true)
            onclick = !item.Href.IsNotEmpty() || item.Href.Split('?')[0].Trim() == ""
                ? ""
                : $"openInTab('{item.Href}','{item.Caption.Replace("'", "")}','{imgAction}',{item.CloseAfterLoading.ToString().ToLower()}); addToCookieLastForm('{item.Href}','{item.Caption.Replace("'", "")}','{imgAction}','0');";
        else if (item.OpenInTabPage == false)
            onclick = !item.Href.IsNotEmpty()
                ? ""
                : "openInModal('" + imgAction + "','" + item.Href + "','" + item.Caption.Replace("'", "") + "','" +
                  item.Width + "','" + item.Height + "'," + item.CloseAfterLoading.ToString().ToLower() +
                  @");addToCookieLastForm('" + item.Href + "','" + item.Caption.Replace("'", "") + "','" + imgAction +
                  "','1');";
        else
            onclick = item.Href.IsNotEmpty()
                ? "openInNewPage('" + item.Href + "');" +
                  "addToCookieLastForm('" + item?.Href + "','" + item.AddButton?.Caption?.Replace("'", "") + "','" +
                  imgAction + "','1');"
                : "";
        if (isMobile)
        {
            // Mobile rows collapse the navigation toggle before running the same script; add
            // buttons are not rendered on mobile.
            return $"<li><a class='{disable}' href='#' onclick=\"$('#menu-toggle-nav').collapse('hide');{onclick}\" style='font-size: 12px;margin-right: 15px;'>{item.Caption}</a></li>";
        }

        string addOnclick = string.Empty;

        // The add button appears only when present and active; CheckRoleLimitsAsync sets it to
        // null when its form is blocked. Its scripts reuse the parent's CloseAfterLoading.
        if (item.AddButton != null && item.AddButton.IsActive)
        {
            ghid = item.AddButton.GhIdByCode ?? item.AddButton.GhId;
            item.AddButton.Href += (item.AddButton.Href.Contains("?") ? "&" : "?") + "ghid=" + ghid;
            var imgActionAdd = "img/pages/menu/" + item.AddButton.IconId + ".svg";
            if (item.AddButton.OpenInTabPage == true)
                addOnclick = !item.AddButton.Href.IsNotEmpty()
                    ? ""
                    : "openInTab('" + item.AddButton.Href + "','" + item.AddButton.Caption.Replace("'", "") + "','" +
                      imgActionAdd + "'," + item.CloseAfterLoading.ToString().ToLower() +
                      @"); addToCookieLastForm('" +
                      item.AddButton.Href + "','" + item.AddButton.Caption.Replace("'", "") + "','" + imgActionAdd +
                      "','0','" + item.GhId + "');";
            else if (item.AddButton.OpenInTabPage == false)
                addOnclick = !item.AddButton.Href.IsNotEmpty()
                    ? ""
                    : "openInModal('" + imgActionAdd + "','" + item.AddButton.Href + "','" +
                      item.AddButton.Caption.Replace("'", "") + "','" + item.AddButton.Width + "','" +
                      item.AddButton.Height + "'," + item.CloseAfterLoading.ToString().ToLower() +
                      @");addToCookieLastForm('" + item.AddButton.Href + "','" + item.AddButton.Caption.Replace("'", "") + "','" + imgActionAdd + @"','1');";
            else
                addOnclick = item.AddButton.Href.IsNotEmpty()
                    ? "openInNewPage('" + item.AddButton.Href + "');addToCookieLastForm('" + item.AddButton.Href +
                      "','" + item.AddButton.Caption.Replace("'", "") + "','" + imgActionAdd + @"','1');"
                    : "";
        }

        // Composite format: {0} caption, {1} row script, {2} icon id, {3} add-button script.
        // Values go in as arguments, so braces inside them are not parsed. Without an add button
        // the literal {3} receives the empty addOnclick and vanishes.
        var outsubmenu = "<li class='level2-menu' data-container='body' data-placement='left' data-html='true' ><div  data-title='فعال‌سازی با ارتقا قفل' class='div-submenu " + disable +
                         "'><a onclick=\"{1}\"  >" + (!isChildExpand && item.IconId > 0 ? "<img src='img/pages/menu/{2}.svg' data-title='فعال‌سازی با ارتقا قفل' class='svg icon-submenu' />" : "") +
                         "<span data-title='فعال‌سازی با ارتقا قفل' class='title-submenu-l2' style='" +
                         (isChildExpand ? "padding-right: 42px;" : "") + "'>{0}</span></a>" +
                         (addOnclick != string.Empty
                             ? "<div data-title='فعال‌سازی با ارتقا قفل' class='add-icon-submenu' style='border:0' onclick=\"{3}\" ><div style='width:30px;height: 30px;'><img src='img/pages/menu/add.svg' class='add-bottun-menu'></div></div>"
                             : "{3}") + "</div></li>";
        return string.Format(outsubmenu, item.Caption, onclick, item.IconId, addOnclick);
    }

    /// <summary>
    /// Applies the user's role limits to request.Menus in place and returns the active items.
    /// Admins and users with no limits get the list back unchanged, without the IsActive filter.
    /// </summary>
    private async Task<IEnumerable<SystemMenuDto>> CheckRoleLimitsAsync(GenerateMenuQuery request)
    {
        if (_tokenHelper.LoginInfo.IsAdminUser)
            return request.Menus;

        var roleLimit = (await _mediator.Send(new GetRoleLimitsQuery())).Data;
        if (roleLimit == null || roleLimit.Any() == false)
            return request.Menus;

        // An empty ItemName or '-1' blocks the whole form named in FormName; other ItemNames are
        // item-level actions handled in the loop below.
        var roleLimitForm = roleLimit.Where(x => x.ItemName.IsEmpty() || x.ItemName == "-1").Select(x => x.FormName);
        // Only items with an Href are deactivated here; items without one keep their flag until
        // the roll-up recomputes it.
        if (roleLimitForm != null && roleLimitForm.Any())
        {
            //clear list of form that enable have not permission
            request.Menus.Where(x => roleLimitForm.Contains(x.GhIdByCode ?? x.GhId) && x.Href.IsNotEmpty()).ToList().ForEach(x => { x.IsActive = false; });
            // Add buttons are matched on GhIdByCode alone and removed, not just deactivated.
            request.Menus.Where(x => x.AddButton != null && roleLimitForm.Contains(x.AddButton.GhIdByCode)).ToList().ForEach(x => { x.AddButton = null; });
        }


        foreach (SystemMenuDto menuItem in request.Menus)
        {
            // Prefers GhIdByCode over GhId, the same choice GetRowMenu makes for the ghid
            // parameter.
            string ghId = menuItem.GhIdByCode ?? menuItem.GhId;
            string? addGhId = menuItem?.AddButton?.GhIdByCode ?? menuItem?.AddButton?.GhId;

            // Gathers item-level actions for the row's form and its add button's form into one
            // sequence, with ItemName as Id and FormName as Name.
            IEnumerable<PermissionAction>? permissionActions = roleLimit
                ?.Where(x => (x.FormName == ghId || x.FormName == addGhId) && x.ItemName.IsNotEmpty() && x.ItemName != "-1")
                .Select(x => new PermissionAction { Id = x.ItemName, Name = x.FormName });

            // FormNames containing '_Add' go to the add button and the rest to the row; without an
            // add button the '_Add' actions are dropped.
            menuItem.PermissionAction = permissionActions?.Where(x => x.Name.Contains("_Add").Not()).ToArray();
            if (menuItem.AddButton != null)
                menuItem.AddButton.PermissionAction = permissionActions?.Where(x => x.Name.Contains("_Add")).ToArray();
        }


        // Rolls activity up from the bottom: expand items under each child first, then the child,
        // then the main menu, so each parent sees updated flags. Every direct child of a main is
        // recomputed this way: if rows 100 and 101 under header 10 are both inactive, header 10
        // and then main 1 become inactive and vanish.
        foreach (var main in request.Menus.Where(c => c.IsMain))
        {
            foreach (var header in request.Menus.Where(c => c.ParentID == main.ID))
            {
                foreach (var expand in request.Menus.Where(c => c.ParentID == header.ID && c.IsExpand))
                    expand.IsActive = request.Menus.Any(c => c.ParentID == expand.ID && c.IsActive);
                header.IsActive = request.Menus.Any(c => c.ParentID == header.ID && c.IsActive);
            }
            main.IsActive = request.Menus.Any(c => c.ParentID == main.ID && c.IsActive);
        }

        // This query is deferred and re-runs at each enumeration in Handle and the submenu
        // builder; the flags no longer change, so results match.
        return request.Menus.Where(x => x.IsActive);
    }
}
