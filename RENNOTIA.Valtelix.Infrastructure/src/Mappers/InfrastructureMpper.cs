/*
 * Configures AutoMapper to map MenuItemsDto to MenuItem. Each field of the DTO's AddButton, named
 * with an _AddButt suffix, is copied into the property of the same base name on the entity's
 * AddButton, while other members follow AutoMapper's name matching. ReverseMap also registers the
 * MenuItem to MenuItemsDto map.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;

namespace RENNOTIA.Valtelix.Infrastructure.Mappers
{
    public class InfrastructureMpper: Profile
    {
        public InfrastructureMpper()
        {

            // ForPath is needed because each destination is a nested member, which ForMember does
            // not accept.
            CreateMap<MenuItemsDto, MenuItem>()
                // 👇 AddButton nested mapping
                .ForPath(d => d.AddButton.ID, opt => opt.MapFrom(s => s.AddButton.ID_AddButt))
                .ForPath(d => d.AddButton.Href, opt => opt.MapFrom(s => s.AddButton.Href_AddButt))
                .ForPath(d => d.AddButton.Width, opt => opt.MapFrom(s => s.AddButton.Width_AddButt))
                .ForPath(d => d.AddButton.GhId, opt => opt.MapFrom(s => s.AddButton.GhId_AddButt))
                .ForPath(d => d.AddButton.Caption, opt => opt.MapFrom(s => s.AddButton.Caption_AddButt))
                .ForPath(d => d.AddButton.GhIdByCode, opt => opt.MapFrom(s => s.AddButton.GhIdByCode_AddButt))
                .ForPath(d => d.AddButton.Height, opt => opt.MapFrom(s => s.AddButton.Height_AddButt))
                .ForPath(d => d.AddButton.IconId, opt => opt.MapFrom(s => s.AddButton.IconId_AddButt))
                .ForPath(d => d.AddButton.IsActive, opt => opt.MapFrom(s => s.AddButton.IsActive_AddButt)) 
                .ForPath(d => d.AddButton.OpenInTabPage, opt => opt.MapFrom(s => s.AddButton.OpenInTabPage_AddButt))
                .ReverseMap();

        }
    }
}
