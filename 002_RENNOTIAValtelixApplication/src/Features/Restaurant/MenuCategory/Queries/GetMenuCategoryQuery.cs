using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

public class GetMenuCategoryQuery : IRequest<BaseCommandResponse<MenuCategoryDto>>
{
    public short Code { get; set; }
    /// <summary>
    /// Optional. When set, the category is read with that menu's price list type.
    /// </summary>
    public short? MenuCode { get; set; }
}
