/*
 * Stores restaurant menu categories and their product links in SQL tables through Dapper, using
 * the connection context inherited from GenericRepository. Deleting a category first removes its
 * product links and then the category row. Reads return a single category with its products, paged
 * header lists, active combo items, and product lists. The product lists join the product, menu,
 * property and price list tables and pick a price column from a price-list type code. Product
 * lookups by menu then fetch each product's units with one further query per row. Log entries take
 * the user code from the token helper's login info.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuCategoryAggregate;
using Utils;
using System.Data;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

internal sealed class MenuCategoryRepository : GenericRepository, IMenuCategoryRepository
{
   private ITokenHelper _tokenHelper;
   private ITranslate _translate;

   public MenuCategoryRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
   {
      _tokenHelper = tokenHelper;
      _translate = translate;
   }

   public async Task InsertAsync(MenuCategory entity)
   {
      // When Code is zero or negative, the SQL assigns the table's highest code plus one. For
      // example, a maximum of 7 gives 8, and an empty table gives 1. A positive Code is inserted
      // exactly as the caller gave it.
      string sql = (entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Res_MenuCategory)" : "") + @"
INSERT INTO Res_MenuCategory(
   Code,
   Name,
   IsActive,
   Summary,
   PicThumbName)
VALUES(
   @Code,
   @Name,
   @IsActive,
   @Summary,
   @PicThumbName)";
      // Declaring Code as an output parameter writes the code used back into entity.Code after
      // execution, so the caller learns a generated code.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
   }

   public async Task InsertProductAsync(MenuCategory_Product entity)
   {
      string sql = @"INSERT INTO Res_MenuCategory_Product(
   MenuCategoryCode,
   ProductCode,
   Color,
   OrderNo)
VALUES(
   @MenuCategoryCode,
   @ProductCode,
   @Color,
   @OrderNo)";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   /// <summary>
   /// Code is only the row key and is never changed here, and OrderNo is left alone. The order is
   /// changed only through UpdateOrderNoAsync.
   /// </summary>
   public async Task UpdateAsync(MenuCategory entity)
   {
      string sql = @"UPDATE Res_MenuCategory
SET
   Name = @Name,
   IsActive = @IsActive,
   Summary = @Summary,
   PicThumbName = @PicThumbName
WHERE Code = @Code";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task UpdateOrderNoAsync(short code, short orderNo)
   {
      string sql = @"UPDATE Res_MenuCategory
SET
   OrderNo = @OrderNo
WHERE Code = @Code";
      await _connectionContext.ExecuteAsync(sql, new { OrderNo = orderNo, Code = code });
   }

   public async Task DeleteAsync(short code)
   {
      // The product links are removed before the category row, so no links remain that point to
      // the deleted category.
      await DeleteProductAsync(code);
      string sql = $"DELETE Res_MenuCategory WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task DeleteProductAsync(short code, long? productCode = null)
   {
      // With productCode null, every link of the category is deleted. Otherwise only the link to
      // that one product is deleted.
      string sql = $@"DELETE Res_MenuCategory_Product 
WHERE MenuCategoryCode = {code} 
   {(productCode.HasValue ? $"AND ProductCode = {productCode}" : "")}";
      await _connectionContext.ExecuteAsync(sql);
   }

   /// <summary>
   /// Returns null when no category has this code, and in that case no product query runs. The
   /// optional arguments are used only to choose how GetProductsByCategoryAsync selects the
   /// products.
   /// </summary>
   public async Task<MenuCategoryDto?> GetAsync(short code, short? priceListTypeCode = null, long? productCode = null, string? productName = null, short? menuCode = null)
   {
      string sql = $@"SELECT 
   ISNULL(OrderNo,0) AS OrderNo,
   Code,
   Name,
   IsActive,
   Summary,
   PicThumbName
FROM Res_MenuCategory
WHERE Code = {code} order by OrderNo";


      MenuCategoryDto? result = await _connectionContext.QueryFirstOrDefaultAsync<MenuCategoryDto>(sql);

      if (result != null)
      {
         result.Products = await GetProductsByCategoryAsync(code, priceListTypeCode, productCode, productName, menuCode);
      }
      return result;
   }

   /// <summary>
   /// The filter, page number and sort are passed unchanged to the base class GetAllAsync, which
   /// runs the bare SELECT.
   /// </summary>
   public async Task<ResultSet<MenuCategoryHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
   {
      string sql = @"SELECT
   ISNULL(OrderNo,0) AS OrderNo,
   Code,
   Name,
   IsActive,
   Summary
FROM Res_MenuCategory ";
      return await GetAllAsync<MenuCategoryHeaderDto>(sql, filter, pageNo, sort);
   }

   public async Task<ResultSet<ShortCodeNameDto>> GetItemsAsync(string? search = null, string? selectedCode = null)
   {
      // The combo sort and filter expressions come from the selected code and the search text. The
      // query only covers active categories, and the page number is fixed at 1.
      string valueSort = GetSortCombo(selectedCode, "Name", "Code");
      string valueFilter = GetFilterCombo(search, "Code", displayColumn: "Name");

      string sql = @"SELECT 
   Code,
   Name
FROM Res_MenuCategory 
WHERE IsActive = 1";

      return await GetAllAsync<ShortCodeNameDto>(sql, valueFilter, 1, valueSort);
   }

   public async Task<IEnumerable<MenuCategoryProductDto>> GetProductsAsync(short? code = null)
   {
      // The LEFT JOIN returns one row for each property of a product, or a single row with a null
      // PropertyCode. Name prefers the property name. Id is Shenaseh joined with "-" and the
      // property code, so "A10" with property 3 gives "A10-3", and "A10" without a property stays
      // "A10".
      string sql = $@"SELECT 
   Code = Mn.ProductCode,
   Name = LTRIM(RTRIM(ISNULL(Pr.Name, Ct.Name))),
   Id = Ct.Shenaseh + ISNULL('-' + CAST(Pr.Code AS varchar),''),
   Mn.Color,
   UnitCode = Ct.Unit,
   PropertyCode = Pr.Code,
   CategoryCode = Mn.MenuCategoryCode
FROM Res_MenuCategory_Product Mn
INNER JOIN Kala Ct ON Ct.Code = Mn.ProductCode
LEFT JOIN An_PartProperty Pr ON Pr.CodeKala = Mn.ProductCode
WHERE 1=1
{(code.HasValue ? $"AND Mn.MenuCategoryCode = {code}" : "")}";
      return await _connectionContext.QueryAsync<MenuCategoryProductDto>(sql);
   }
   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // The user code is parsed from the login info. It becomes 0 when there is no login info or
      // the code is not numeric.
      await InsertGeneralLogAsync(
           description,
           operationName,
           int.TryParse(_tokenHelper.LoginInfo?.UserCode, out int userCode) ? userCode : 0,
           keyValue,
           "Code",
           _translate.GetValue("دسته بندی منو"));

   }

   public async Task<IEnumerable<MenuCategoryProductDto>> GetProductsByMenuAsync(short? priceListTypeCode, List<long?>? productCode = null, short? menuCode = null, bool loadImage = false)
   {
      // The WHERE text and its parameters are built together, so every placeholder in the text has
      // a matching parameter.
      var filter = BuildWhereClause(productCode, menuCode);
      var whereClause = filter.WhereClause;
      var parameters = filter.Parameters;

      // The price column name is "Sl.Price" followed by the type code, so 2 selects Sl.Price2 and
      // null selects Sl.Price0. A row is returned only when the category belongs to some menu and
      // a price list row matches the product, unit and property, with 0 standing for no property.
      string sql = $@"SELECT DISTINCT
   Code = Mn.ProductCode,
   Name = LTRIM(RTRIM(ISNULL(Pr.Name, Ct.Name))),
   Id = Ct.Shenaseh + ISNULL('-' + CAST(Pr.Code AS varchar),''),
   Mn.Color,
   UnitCode = Ct.Unit,
   PropertyCode = Pr.Code,
   Price = Sl.Price{(priceListTypeCode.HasValue ? priceListTypeCode : "0")},
   PicThumb = {(loadImage ? "Ct.PicThumb" : "NULL")},
   CategoryCode = Mn.MenuCategoryCode,
   Ct.TaxInPrice,
   Ct.Nature,
   HasAutoOpenModifier =
      CASE WHEN EXISTS (
          SELECT 1 
          FROM Sl_Product_Modifier PM
          INNER JOIN Sl_ModifierHeader MH ON MH.Code = PM.ModifierCode
          WHERE PM.ProductCode = Ct.Code
            AND MH.IsAutoOpening = 1
      ) THEN 1 ELSE 0 END
FROM Res_MenuCategory_Product Mn
INNER JOIN Kala Ct ON Ct.Code = Mn.ProductCode
INNER JOIN Res_MenuCategory Rmc ON Rmc.Code=Mn.MenuCategoryCode
INNER JOIN Res_Menu_MenuCategory Rmmc ON Rmmc.CategoryCode=Rmc.Code
INNER JOIN Res_Menu Rme ON Rme.Code=Rmmc.MenuCode
LEFT JOIN An_PartProperty Pr ON Pr.CodeKala = Mn.ProductCode
INNER JOIN Sl_PriceList Sl ON Sl.CodeKala = Mn.ProductCode AND ISNULL(Sl.CodePartProperty,0) = ISNULL(Pr.Code,0) AND Sl.CodeUnit = Ct.Unit
WHERE {whereClause}";

      var products = await _connectionContext.QueryAsync<MenuCategoryProductDto>(sql, parameters);

      // لود یونیت‌ها
      foreach (var p in products)
      {
         // Each result row triggers its own unit query. A product that appears in several property
         // rows therefore has its units loaded once per row.
         p.Units = (await GetProductUnitsAsync(p.Code)).ToList();
      }

      return products;
   }


   private async Task<IEnumerable<ProductUnitDto>> GetProductUnitsAsync(long productCode)
   {
      // Returns every unit linked to the product, and DecimalCount is 0 when it is not set.
      string sql = @"
SELECT 
Ku.Code,
ISNULL(Ku.DecimalCount,0) AS DecimalCount
FROM LinkKala_Unit Li
INNER JOIN Kala_Unit Ku ON Ku.Code = Li.CodeUnit         
WHERE Li.CodeKala = @ProductCode";

      return await _connectionContext.QueryAsync<ProductUnitDto>(
          sql,
          new { ProductCode = productCode });
   }

   private async Task<IEnumerable<MenuCategoryProductDto>> GetProductsByCategoryAsync(short code, short? priceListTypeCode, long? productCode = null, string? productName = null, short? menuCode = null)
   {
      // The modes are checked in a set order. A productCode takes precedence over productName, and
      // only when both are absent is the category code used. In the first two modes the category
      // code is ignored, and results are limited to the given menu instead.
      var parameters = new DynamicParameters();

      string where;

      // حالت بارگذاری یک محصول مشخص
      if (productCode.HasValue)
      {
         where = "Ct.Code = @ProductCode AND Rme.Code = @MenuCode";
         parameters.Add("@ProductCode", productCode.Value);
         parameters.Add("@MenuCode", menuCode);
      }
      // حالت سرچ محصولات
      else if (!string.IsNullOrWhiteSpace(productName))
      {
         // جدا کردن کلمات با space
         var words = productName.Split(' ', StringSplitOptions.RemoveEmptyEntries);

         // Each word becomes its own LIKE parameter, and the conditions are joined with AND. So
         // "green tea" binds @Word0 = "%green%" and @Word1 = "%tea%", and a product's name must
         // contain both. The search matches only the product name, not the property name.
         var likeConditions = new List<string>();
         for (int i = 0; i < words.Length; i++)
         {
            var paramName = $"@Word{i}";
            likeConditions.Add($"Ct.Name LIKE {paramName}");
            parameters.Add(paramName, "%" + words[i] + "%");
         }

         where = "(" + string.Join(" AND ", likeConditions) + $") AND Rme.Code = @MenuCode";
         parameters.Add("@MenuCode", menuCode);
      }
      // حالت بارگذاری عادی دسته
      else
      {
         where = "Mn.MenuCategoryCode = @Code";
         parameters.Add("@Code", code);
      }

      // When no price-list type is given, Sl.Price0 is used. For example, a type of 3 reads
      // Sl.Price3.
      string priceField = $"Sl.Price{priceListTypeCode ?? 0}";

      string sql = $@"SELECT DISTINCT
    Code = Mn.ProductCode,
    Name = LTRIM(RTRIM(ISNULL(Pr.Name, Ct.Name))),
    Id = Ct.Shenaseh + ISNULL('-' + CAST(Pr.Code AS varchar), ''),
    Mn.Color,
    UnitCode = Ct.Unit,
    PropertyCode = Pr.Code,
    Price = {priceField},
    CategoryCode = Mn.MenuCategoryCode,
    Ct.TaxInPrice,
    Ct.Nature,
    Mn.OrderNo,
    HasAutoOpenModifier =
        CASE
            WHEN EXISTS (
                SELECT 1
                FROM Sl_Product_Modifier PM
                INNER JOIN Sl_ModifierHeader MH
                    ON MH.Code = PM.ModifierCode
                WHERE PM.ProductCode = Mn.ProductCode
                  AND MH.IsAutoOpening = 1
            )
            THEN 1
            ELSE 0
        END
FROM Res_MenuCategory_Product Mn
INNER JOIN Kala Ct
    ON Ct.Code = Mn.ProductCode
INNER JOIN Res_MenuCategory Rmc
    ON Rmc.Code = Mn.MenuCategoryCode
INNER JOIN Res_Menu_MenuCategory Rmmc
    ON Rmmc.CategoryCode = Rmc.Code
INNER JOIN Res_Menu Rme
    ON Rme.Code = Rmmc.MenuCode
LEFT JOIN An_PartProperty Pr
    ON Pr.CodeKala = Mn.ProductCode
INNER JOIN Sl_PriceList Sl
    ON Sl.CodeKala = Mn.ProductCode
   AND ISNULL(Sl.CodePartProperty, 0) = ISNULL(Pr.Code, 0)
   AND Sl.CodeUnit = Ct.Unit
WHERE {where}
ORDER BY Mn.OrderNo";

      // Results come back in the category link's OrderNo, and DISTINCT removes rows repeated by
      // the menu joins.
      var products = await _connectionContext.QueryAsync<MenuCategoryProductDto>(sql, parameters);

      return products;
   }

   private (string WhereClause, DynamicParameters Parameters) BuildWhereClause(List<long?>? productCodes, short? menuCode)
   {
      var conditions = new List<string>();
      var parameters = new DynamicParameters();

      if (productCodes != null && productCodes.Any())
      {
         conditions.Add("Ct.Code IN @ProductCodes");
         parameters.Add("@ProductCodes", productCodes);
      }

      if (menuCode.HasValue)
      {
         conditions.Add("Rme.Code = @MenuCode");
         parameters.Add("@MenuCode", menuCode.Value);
      }

      // With neither filter, the result is " 1=1", which matches every row. The leading space
      // keeps the text separate from the WHERE keyword.
      return (conditions.Any() ? $" {string.Join(" AND ", conditions)}" : " 1=1", parameters);
   }
}
