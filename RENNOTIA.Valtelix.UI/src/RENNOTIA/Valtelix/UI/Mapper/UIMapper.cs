/*
 * Sets up AutoMapper maps from menu DTOs to the UI's menu and add-button models. All setup runs in
 * the constructor, which AutoMapper calls when the profile is added to a configuration.
 * UIMapsterConfig declares the same pairs for Mapster.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.UI.Models;


namespace RENNOTIA.Valtelix.UI.Mapper
{
    public class UIMapper : Profile
    {

        public UIMapper()
        {
            // The source members end in _AddButt, so each one is paired by hand with its target. A
            // null IconId_AddButt becomes 0; for example, null gives 0 and 7 gives 7.
            CreateMap<MenuAddButtonDto, AddButtonMenuModel>()
                .ForMember(dest => dest.Caption, opt => opt.MapFrom(src => src.Caption_AddButt))
                .ForMember(dest => dest.GhId, opt => opt.MapFrom(src => src.GhId_AddButt))
                .ForMember(dest => dest.GhIdByCode, opt => opt.MapFrom(src => src.GhIdByCode_AddButt))
                .ForMember(dest => dest.Height, opt => opt.MapFrom(src => src.Height_AddButt))
                .ForMember(dest => dest.Href, opt => opt.MapFrom(src => src.Href_AddButt))
                .ForMember(dest => dest.IconId, opt => opt.MapFrom(src => src.IconId_AddButt ?? 0))
                .ForMember(dest => dest.IsActive, opt => opt.MapFrom(src => src.IsActive_AddButt))
                .ForMember(dest => dest.OpenInTabPage, opt => opt.MapFrom(src => src.OpenInTabPage_AddButt))
                .ForMember(dest => dest.Width, opt => opt.MapFrom(src => src.Width_AddButt));

            // Members not listed here are matched by name. A null ParentID or IconId becomes 0, so
            // an item with no parent ends up with ParentID 0.
            CreateMap<MenuItemsDto, MenuModel>()
                .ForMember(dest => dest.AddButton, opt => opt.MapFrom(src => src.AddButton != null ? src.AddButton : null))
                .ForMember(dest => dest.ParentID, opt => opt.MapFrom(src => src.ParentID ?? 0))
                .ForMember(dest => dest.IconId, opt => opt.MapFrom(src => src.IconId ?? 0));

            // PermissionAction is never written, so the model keeps its own value. ReverseMap also
            // adds the map from MenuModel back to SystemMenuDto.
            CreateMap<SystemMenuDto, MenuModel>()
                .ForMember(dest => dest.PermissionAction, opt => opt.Ignore())
                .ForMember(dest => dest.AddButton, opt => opt.MapFrom(src => src.AddButton))
                .ReverseMap();

            // The button map works the same way: PermissionAction is left untouched, and the
            // reverse map is added as well.
            CreateMap<SystemMenuAddButtonDto, AddButtonMenuModel>()
                .ForMember(dest => dest.PermissionAction, opt => opt.Ignore())
                .ReverseMap();




        }
    }
}
