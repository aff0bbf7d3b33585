/*
 * Loads page models for a digital menu: the launch, order, product, search and cart pages, plus
 * table info. Each page loader takes a code string and a cancellation token and wraps its model in
 * a BaseCommandResponse. GetTableInfo instead takes a short URL and returns a HallTableNameDto
 * directly, with no response wrapper.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.DigitalMenu;

public interface IDigitalMenuInteractionService
{
    Task<BaseCommandResponse<DigitalMenuLaunchDto>> LoadLaunchPageModel(
        string code,
        CancellationToken ct);

    Task<BaseCommandResponse<DigitalMenuOrderDto>> LoadOrderPageModel(
        string code,
        short? selectedCategory,
        CancellationToken ct);

    Task<BaseCommandResponse<MenuProductPriceLiteDigitalDto>> LoadProductPageModel(
       string code,
        long? productCode,
        CancellationToken ct);

    Task<BaseCommandResponse<List<MenuProductPriceLiteDigitalDto>>> LoadSearchPageModel(
       string code, string q,
        CancellationToken ct);

    /// <summary>
    /// The cart loader receives an IModifierService from the caller rather than holding its own.
    /// </summary>
    Task<BaseCommandResponse<DigitalMenuCartDto>> LoadCartPageModel(string code,
        IModifierService modifierService,
        CancellationToken ct);


    Task<HallTableNameDto> GetTableInfo(
        string shortUrl,
        CancellationToken ct);
}
