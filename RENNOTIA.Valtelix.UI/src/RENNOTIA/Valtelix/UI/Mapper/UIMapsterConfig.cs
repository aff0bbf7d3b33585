/*
 * Registers the same four menu mappings as the AutoMapper profile, but in Mapster's global
 * TypeAdapterConfig. RegisterMappings has to run before any Adapt call; until then Mapster matches
 * members by name only.
 */
using Mapster;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Mapper;

public static class UIMapsterConfig
{
  public static void RegisterMappings()
  {
    // The _AddButt source members are paired with their targets explicitly. A null IconId_AddButt
    // becomes 0.
    TypeAdapterConfig<MenuAddButtonDto, AddButtonMenuModel>.NewConfig()
      .Map(dest => dest.Caption, src => src.Caption_AddButt)
      .Map(dest => dest.GhId, src => src.GhId_AddButt)
      .Map(dest => dest.GhIdByCode, src => src.GhIdByCode_AddButt)
      .Map(dest => dest.Height, src => src.Height_AddButt)
      .Map(dest => dest.Href, src => src.Href_AddButt)
      .Map(dest => dest.IconId, src => src.IconId_AddButt ?? 0)
      .Map(dest => dest.IsActive, src => src.IsActive_AddButt)
      .Map(dest => dest.OpenInTabPage, src => src.OpenInTabPage_AddButt)
      .Map(dest => dest.Width, src => src.Width_AddButt);

    // A null ParentID or IconId becomes 0, so a root item gets ParentID 0.
    TypeAdapterConfig<MenuItemsDto, MenuModel>.NewConfig()
      .Map(dest => dest.AddButton, src => src.AddButton != null ? src.AddButton : null)
      .Map(dest => dest.ParentID, src => src.ParentID ?? 0)
      .Map(dest => dest.IconId, src => src.IconId ?? 0);

    // PermissionAction is not mapped. TwoWays also registers the map from MenuModel back to
    // SystemMenuDto.
    TypeAdapterConfig<SystemMenuDto, MenuModel>.NewConfig()
      .Ignore(dest => dest.PermissionAction)
      .Map(dest => dest.AddButton, src => src.AddButton)
      .TwoWays();

    // The button pair follows the same pattern: PermissionAction is skipped, and the map works in
    // both directions.
    TypeAdapterConfig<SystemMenuAddButtonDto, AddButtonMenuModel>.NewConfig()
      .Ignore(dest => dest.PermissionAction)
      .TwoWays();
  }
}
