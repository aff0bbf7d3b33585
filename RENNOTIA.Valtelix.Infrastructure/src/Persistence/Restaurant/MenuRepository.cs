/*
 * Reads and writes restaurant menus and the links between menus and categories, using Dapper over
 * the connection held by the base repository and building the SQL text on each call. An insert can
 * let the server choose the next code and then write it back to the entity. A delete removes a
 * menu's category links before the menu row. Reads either load a menu and then its categories in a
 * second query, or fold one joined query into a single menu with its categories. Paged lists and
 * pickers go through the inherited GetAllAsync and combo helpers, and log rows go through the
 * inherited general log writer.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuAggregate;
using RENNOTIA.Valtelix.Infrastructure.Persistence;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

internal sealed class MenuRepository : GenericRepository, IMenuRepository
{
    /// <summary>
    /// Supplies the current login, whose user code is stored with each log entry.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Supplies the table name that log entries record.
    /// </summary>
    private readonly ITranslate _translate;
    public MenuRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    public async Task InsertAsync(Menu entity)
    {
        // When Code is zero or negative, a SET prefix has the server assign MAX(Code)+1, or 1 on
        // an empty table; for example, existing codes 1 to 7 give 8. Otherwise the caller's code
        // is inserted as it is.
        string sqlCommand = 
            (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Menu ) " : "") + $@"
INSERT INTO Res_Menu(
   Code,
   Name,
   PriceListTypeCode,
   IsActive,
   Summary)
VALUES(
   @Code,
   @Name,
   @PriceListTypeCode,
   @IsActive,
   @Summary)";

        // Code is bound as an output parameter, so after execution Dapper copies the final @Code
        // back into entity.Code, and callers can link categories to the new menu.
        await _connectionContext.ExecuteAsync(sqlCommand, new DynamicParameters(entity).Output(entity, x => x.Code));
    }
    public async Task InsertCategoryAsync(Menu_MenuCategory entity)
    {
        string sqlCommand = $@"INSERT INTO Res_Menu_MenuCategory(
   MenuCode,
   CategoryCode)
VALUES(
   @MenuCode,
   @CategoryCode)";

        // Adds one link row; a duplicate pair is left for the database to accept or reject.
        await _connectionContext.ExecuteAsync(sqlCommand, new DynamicParameters(entity));
    }
    public async Task UpdateAsync(Menu entity)
    {
        // Code is used only to find the row and is never changed here.
        string sqlCommand = $@"UPDATE Res_Menu
SET
   Name = @Name,
   PriceListTypeCode = @PriceListTypeCode,
   IsActive = @IsActive,
   Summary = @Summary
WHERE Code = @Code   ";

        await _connectionContext.ExecuteAsync(sqlCommand, new DynamicParameters(entity));
    }
    public async Task DeleteAsync(short code)
    {
        // Links are removed first so that no link row is left naming the deleted menu.
        await DeleteCategoryAsync(code);

        string sqlCommand = $"DELETE Res_Menu WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sqlCommand);
    }
    public async Task DeleteCategoryAsync(short code, short? categoryCode = null)
    {
        // Without a category code, every link of the menu is removed; with one, only that pair is
        // removed, so (3, 5) deletes the row for MenuCode 3 and CategoryCode 5.
        string sqlCommand = $@"DELETE Res_Menu_MenuCategory 
WHERE MenuCode = {code} 
   {(categoryCode.HasValue ? $"AND CategoryCode = {categoryCode}" : "")}";
        await _connectionContext.ExecuteAsync(sqlCommand);
    }
    public async Task<MenuDto?> GetAsync(short code)
    {
        string sqlCommand = $@"SELECT 
   Code,
   Name,
   PriceListTypeCode,
   IsActive,
   Summary
FROM Res_Menu
WHERE Code = {code}";

        // Returns null when no row matches, and categories are fetched only for a menu that was
        // found.
        var entity = await _connectionContext.QueryFirstOrDefaultAsync<MenuDto>(sqlCommand);

        if (entity is not null)
        {
            entity.Categories = await GetCategoriesAsync(code);
        }

        return entity;
    }
    public async Task<MenuDto?> GetMenuIncludeCategoryAsync(short code)
    {
        string sqlCommand = $@"SELECT 
    M.Code, M.Name, M.PriceListTypeCode, M.Summary, M.IsActive,
    Ct.Code, Ct.Name, Ct.PicThumbName, Mn.MenuCode,ISNULL(Ct.OrderNo,0) AS OrderNo FROM 
Res_Menu M
LEFT JOIN Res_Menu_MenuCategory Mn
ON M.Code=mn.MenuCode
LEFT JOIN Res_MenuCategory Ct ON Ct.Code = Mn.CategoryCode
WHERE M.Code = {code}
ORDER BY Ct.OrderNo";

        var menuDictionary = new Dictionary<short, MenuDto>();

        // Dapper splits each row at the second column named Code: the first five columns fill the
        // menu and the rest fill the category. Every row repeats the same menu, so the dictionary
        // keeps one instance and categories build up on it.
        var result = await _connectionContext.QueryAsync<MenuDto, MenuMenuCategoryDto, MenuDto>(
           sqlCommand,
           (menu, category) =>
           {
               if (!menuDictionary.TryGetValue(menu.Code, out var menuEntry))
               {
                   menuEntry = menu;
                   menuEntry.Categories = new List<MenuMenuCategoryDto>();
                   menuDictionary.Add(menu.Code, menuEntry);
               }

               // Because of the LEFT JOINs, a menu without categories yields one row whose
               // category part is null, and that menu keeps an empty list.
               if (category is not null)
               {
                   ((List<MenuMenuCategoryDto>)menuEntry.Categories!).Add(category);
               }

               return menuEntry;
           },
           splitOn: "Code"
       );

        // Every mapped row returns the same instance, so the first element is the menu, or null
        // when no row matched.
        return result.FirstOrDefault();
    }
    public async Task<ResultSet<MenuHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        // The inner join drops any menu whose price list type has no row in Sl_PriceListType.
        string sqlCommand = @"SELECT 
   M.Code,
   M.Name,
   PriceListTypeCode,
   PriceListTypeName = P.Name,
   M.IsActive,
   M.Summary
FROM Res_Menu M
INNER JOIN Sl_PriceListType P ON P.Code = M.PriceListTypeCode";

        return await base.GetAllAsync<MenuHeaderDto>(sqlCommand, filter, pageNo, sort, null, null);
    }



    public async Task<List<MenuHeaderDto>>GetByProductCodes(List<long> productCodes)
    {
        // DISTINCT is needed because the joins repeat a menu once per linked product. A null or
        // empty list adds no product condition, so every menu that has a category with a product
        // is listed. Codes are joined into the IN list, so [4, 9] gives IN (4,9).
        string sqlCommand = @"SELECT DISTINCT
   M.Code,
   M.Name,
   PriceListTypeCode,
   PriceListTypeName = P.Name,           
   M.IsActive,
   M.Summary
   FROM  dbo.Res_Menu M INNER JOIN
   dbo.Res_Menu_MenuCategory ON M.Code = dbo.Res_Menu_MenuCategory.MenuCode INNER JOIN
   dbo.Res_MenuCategory ON dbo.Res_Menu_MenuCategory.CategoryCode = dbo.Res_MenuCategory.Code INNER JOIN
   dbo.Res_MenuCategory_Product ON dbo.Res_MenuCategory.Code = dbo.Res_MenuCategory_Product.MenuCategoryCode 
   INNER JOIN Sl_PriceListType P ON P.Code = M.PriceListTypeCode
   WHERE 1=1
   " + (productCodes != null && productCodes.Any() ? $" AND dbo.Res_MenuCategory_Product.ProductCode IN ({string.Join(',', productCodes )})" : "");


     return (await _connectionContext.QueryAsync<MenuHeaderDto>(sqlCommand)).ToList();
    }

    public async Task<ResultSet<MenuProductPriceDto>?> GetProductByMenuAsync(short? menuCode, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Lists only active menus and active categories; a null menuCode covers all of them. The
        // product code fills Code, and the same column fills both ProductId and Id.
        string sqlCommand = @"select distinct
	MenuCode = T2.MenuCode,
   CategoryCode = T4.Code,
   CategoryName = T4.Name,
   CategoryPicThumbName = T4.PicThumbName,
	Code =T1.ProductCode,
   Name = T3.Name,
   ProductColor = T1.Color,
   ProductId = T3.Shenaseh,
   Id=T3.Shenaseh,
   ProductTaxInPrice = T3.TaxInPrice,
   ProductUnitCode = T3.Unit,
   ProductNatureCode = T3.Nature,
   ProductSummary = T3.Tozihat,         
   T5.PriceListTypeCode
from Res_MenuCategory_Product T1
inner join Res_Menu_MenuCategory T2 on T2.CategoryCode = T1.MenuCategoryCode
inner join Kala T3 on T3.Code = T1.ProductCode
inner join Res_MenuCategory T4 on T4.Code = T2.CategoryCode
inner join Res_Menu T5 on T5.Code = T2.MenuCode
WHERE 1=1
   AND T5.IsActive = 1
   AND T4.IsActive = 1
" + (menuCode.HasValue ? $"AND T2.MenuCode = {menuCode}" : "") + @"         ";

        return await base.GetAllAsync<MenuProductPriceDto>(sqlCommand, filter, pageNo, sort, null, null);
    }

    public async Task<ResultSet<MenuItemDto>> GetItemsAsync(
       string? search = null,
       string? selectedCode = null)
    {
        // A selected code containing a comma goes to the multi-value sort helper, and anything
        // else goes to the single-value one. Both sort on Name and Code.
        string sortCommand = selectedCode.IsNotEmpty() && selectedCode.Contains(",") ? GetSortComboMultiple(selectedCode!, "Name", "Code") : GetSortCombo(selectedCode, "Name", "Code");
        string filterCommand = GetFilterCombo(search, "Code", "Name");

        string sqlCommand = @"SELECT 
   Code,
   Name
FROM Res_Menu 
WHERE 1=1 
   AND IsActive = 1";

        return await GetAllAsync<MenuItemDto>(sqlCommand, filterCommand, sort: sortCommand);
    }
    public async Task<ResultSet<MenuItemDto>> GetItemsBySaloonAsync(
        string? search = null,
        string? selectedCode = null,
        int? hallCode = null)
    {
        string sortCommand = selectedCode.IsNotEmpty() && selectedCode.Contains(",") ? GetSortComboMultiple(selectedCode!, "Name", "Code") : GetSortCombo(selectedCode, "Name", "Code");
        string filterCommand = GetFilterCombo(search, "Code", "Name");

        // A positive hall code limits the list to menus linked to that hall in Res_Hall_Menu. A
        // null, zero or negative value lists every active menu.
        string sqlCommand = @$"SELECT 
   Code,
   Name
FROM Res_Menu 
WHERE 1=1 
   AND IsActive = 1
   {(hallCode is not null && hallCode > 0 ? $"AND Code in (select MenuCode from Res_Hall_Menu where HallCode = {hallCode})" : "")}";

        return await GetAllAsync<MenuItemDto>(sqlCommand, filterCommand, sort: sortCommand);
    }
    public async Task<IEnumerable<MenuMenuCategoryDto>?> GetCategoriesAsync(short code)
    {
        // Categories come back in their OrderNo order.
        string sqlCommand = $@"SELECT 
   Code = Mn.CategoryCode,
   Name = Ct.Name,
   PicThumbName = Ct.PicThumbName,
   MenuCode=Mn.MenuCode
FROM Res_Menu_MenuCategory Mn
INNER JOIN Res_MenuCategory Ct ON Ct.Code = Mn.CategoryCode
WHERE Mn.MenuCode = {code} ORDER BY Ct.OrderNo";

        return await _connectionContext.QueryAsync<MenuMenuCategoryDto>(sqlCommand);

    }
    public async Task<IEnumerable<MenuProductDto>?> GetProductsAsync(short? menuCode, short? categoryCode = null, long? productCode = null, string? productSearch = null, bool loadPicThumb = false)
    {
        // Each non-null argument adds one condition. The picture thumbnail is read only when
        // loadPicThumb is set and is null otherwise. The search text is bound as a parameter and
        // matched as a substring, so an empty string still adds the condition and matches every
        // name.
        string sqlCommand = $@"select distinct
	Code = T2.MenuCode,
   CategoryCode = T4.Code,
   CategoryName = T4.Name,
   CategoryPicThumbName = T4.PicThumbName,
	T1.ProductCode,
   ProductName = T3.Name,
   ProductColor = T1.Color,
   ProductId = T3.Shenaseh,
   ProductTaxInPrice = T3.TaxInPrice,
   ProductUnitCode = T3.Unit,
   ProductNatureCode = T3.Nature,
   ProductSummary = T3.Tozihat,
   {(loadPicThumb ? "ProductPicThumb = T3.PicThumb" : "ProductPicThumb = null")},
   T5.PriceListTypeCode,
   ProductDescription = T3.Tozihat
from Res_MenuCategory_Product T1
inner join Res_Menu_MenuCategory T2 on T2.CategoryCode = T1.MenuCategoryCode
inner join Kala T3 on T3.Code = T1.ProductCode
inner join Res_MenuCategory T4 on T4.Code = T2.CategoryCode
inner join Res_Menu T5 on T5.Code = T2.MenuCode
WHERE 1=1
   AND T5.IsActive = 1
   AND T4.IsActive = 1
{(menuCode.HasValue ? $"AND T2.MenuCode = {menuCode}" : "")}
{(categoryCode.HasValue ? $"AND T4.Code = {categoryCode}" : "")}
{(productCode.HasValue ? $"AND T3.Code = {productCode}" : "")}
{(productSearch != null ? "AND T3.Name LIKE N'%' + @ProductSearch + N'%'" : "")}";

        return await _connectionContext.QueryAsync<MenuProductDto>(sqlCommand, new { ProductSearch = productSearch });
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // With no login info, the user code is 0. The table name is the translated value, or
        // "Menu" when the translation returns null.
        await InsertGeneralLogAsync(description: description,
            operationName: operationName,
            userCode: _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
            keyValue: keyValue,
            keyName: nameof(Menu.Code),
            tblName: _translate.GetValue("منو") ?? nameof(Menu));
    }
    public async Task<List<ProductAutoOpenModifierDto>> GetProductsIsAutoOpenModifier(short menuCode)
    {
        // Lists products in any category of the menu that have at least one modifier whose header
        // has IsAutoOpening set. DISTINCT keeps each product once even when it has several such
        // modifiers or sits in several categories.
        var sql = @$"SELECT DISTINCT M.ProductCode
FROM Res_Menu_MenuCategory MMC
JOIN Res_MenuCategory_Product MCP 
    ON MCP.MenuCategoryCode = MMC.CategoryCode
JOIN Sl_Product_Modifier M 
    ON M.ProductCode = MCP.ProductCode
JOIN Sl_ModifierHeader MH 
    ON MH.Code = M.ModifierCode
WHERE MMC.MenuCode = {menuCode}
  AND MH.IsAutoOpening = 1;";


        return (await _connectionContext.QueryAsync<ProductAutoOpenModifierDto>(sql)).ToList();
    }
}
