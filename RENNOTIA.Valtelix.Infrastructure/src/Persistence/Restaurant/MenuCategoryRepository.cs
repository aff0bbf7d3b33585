/*
 * Stores and reads restaurant menu categories and the products linked to them, running SQL through
 * Dapper on the connection context inherited from GenericRepository. Writes go straight to
 * Res_MenuCategory and its link table Res_MenuCategory_Product, and deleting a category removes
 * its links first. Reads return one category with its products, paged lists through the base
 * GetAllAsync, or product lists joined to product, property, price-list and modifier tables. The
 * price column is picked by appending the price-list type number to Sl.Price, and
 * GetProductsByMenuAsync loads each product's units with one extra query per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuCategoryAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

internal sealed class MenuCategoryRepository : GenericRepository, IMenuCategoryRepository
{
   private readonly ITokenHelper _tokenHelper;
   private readonly ITranslate _translate;

   public MenuCategoryRepository(IConnectionContext connectionContext,
      ITokenHelper tokenHelper,
      ITranslate translate)
        : base(connectionContext)
    {
      _tokenHelper = tokenHelper;
      _translate = translate;
   }

   public async Task InsertAsync(MenuCategory entity)
   {
      // When entity.Code is zero or negative, the batch first sets @Code to the highest existing
      // code plus one (max 7 gives 8; an empty table gives 0+1 = 1); a positive code is inserted
      // as given.
      string sql =
         (entity.Code <= 0 ? $"SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Res_MenuCategory)" : "") +
         @"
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

      // Output registers @Code as an output parameter and writes its final value back into
      // entity.Code, so the caller sees the generated code after the call.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                                                      .Output(entity, x => x.Code));
   }

   public async Task InsertProductAsync(MenuCategory_Product entity)
   {
      string sql =
@"INSERT INTO Res_MenuCategory_Product(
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
   /// OrderNo is not touched here; only UpdateOrderNoAsync changes it.
   /// </summary>
   public async Task UpdateAsync(MenuCategory entity)
   {
      string sql =
@"UPDATE Res_MenuCategory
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
      string sql =
@"UPDATE Res_MenuCategory
SET
   OrderNo = @OrderNo
WHERE Code = @Code";

      await _connectionContext.ExecuteAsync(sql, new { Code = code, OrderNo = orderNo });
   }

   public async Task DeleteAsync(short code)
   {
      // Link rows are removed before the category row so none of them keep the deleted code.
      await DeleteProductAsync(code);

      string sql = $"DELETE Res_MenuCategory WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task DeleteProductAsync(short code, long? productCode = null)
   {
      // With productCode null every link of the category is removed; with a value only that
      // product's link is.
      string sql = $@"DELETE Res_MenuCategory_Product 
WHERE MenuCategoryCode = {code} 
   {(productCode.HasValue ? $"AND ProductCode = {productCode}" : "")}";

      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<MenuCategoryDto> GetAsync(
      short code,
      short? priceListTypeCode = null,
      long? productCode = null,
      string productName = null,
      short? menuCode = null)
   {
      // Only one row is read by QueryFirstOrDefaultAsync; a null OrderNo comes back as 0.
      string sql =
         $@"SELECT 
   ISNULL(OrderNo,0) AS OrderNo,
   Code,
   Name,
   IsActive,
   Summary,
   PicThumbName
FROM Res_MenuCategory
WHERE Code = {code} order by OrderNo";

      var dto = await _connectionContext.QueryFirstOrDefaultAsync<MenuCategoryDto>(sql);

      // A missing category returns null and no product query runs.
      if (dto != null)
      {
         dto.Products = await GetProductsByCategoryAsync(code, priceListTypeCode, productCode, productName, menuCode);
      }

      return dto;
   }

   public async Task<ResultSet<MenuCategoryHeaderDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1)
   {
      string innerSql =
@"SELECT
   ISNULL(OrderNo,0) AS OrderNo,
   Code,
   Name,
   IsActive,
   Summary
FROM Res_MenuCategory ";

      return await GetAllAsync<MenuCategoryHeaderDto>(innerSql, filter, pageNo, sort);
   }

   public async Task<ResultSet<ShortCodeNameDto>> GetItemsAsync(string search = null, string selectedCode = null)
   {
      // Sort and filter text are built by base helpers from selectedCode and search, and the list
      // is requested as page 1 of active categories only.
      string sort = GetSortCombo(selectedCode, "Name", "Code");
      string filter = GetFilterCombo(search, "Code", "Name");

      string innerSql =
@"SELECT 
   Code,
   Name
FROM Res_MenuCategory 
WHERE IsActive = 1";

      return await GetAllAsync<ShortCodeNameDto>(innerSql, filter, 1, sort);
   }

   public async Task<IEnumerable<MenuCategoryProductDto>> GetProductsAsync(short? code = null)
   {
      // Name prefers the property name over the product name; Id joins Shenaseh and the property
      // code, so 'A10' with property 3 gives 'A10-3', while a missing property makes the '-' part
      // NULL and leaves just 'A10'. A product with several properties yields one row per property,
      // and a null code returns links of all categories.
      string sql =
@"SELECT 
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
" + (code.HasValue ? "AND Mn.MenuCategoryCode = " + code : "");

      return await _connectionContext.QueryAsync<MenuCategoryProductDto>(sql);
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // The user code falls back to -1 when ToInt cannot convert it, and 0 is used when there is
      // no login info.
      await InsertGeneralLogAsync(description,
                                  operationName,
                                  _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
                                  keyValue,
                                  "Code",
                                  _translate.GetValue("دسته بندی منو"),
                                  "");
   }

   public async Task<IEnumerable<MenuCategoryProductDto>> GetProductsByMenuAsync(
    short? priceListTypeCode,
    List<long?> productCode = null,
    short? menuCode = null,
    bool loadImage = false)
   {
      var (where, parameters) = BuildWhereClause(productCode, menuCode);

      // priceListTypeCode 2 selects Sl.Price2 and null selects Sl.Price0. The inner joins keep
      // only products whose category belongs to a menu and that have a price-list row for the
      // product's own unit and property; DISTINCT folds rows repeated by several menus.
      string sql =
        $@"SELECT DISTINCT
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
WHERE {where}";


      var result = await _connectionContext.QueryAsync<MenuCategoryProductDto>(sql, parameters);
      // Each returned product costs one more query to fill its Units list.
      foreach (var item in result)
      {
         var units = await GetProductUnitsAsync(item.Code);
         item.Units = units.ToList();

      }

      return result;
   }

   public async Task<IEnumerable<CategoriesWithProducts>> GetCategoriesWithProduct()
   {
      // Left joins keep categories with no products as a single row whose product columns are
      // null.
      string sql = @"SELECT 
    c.Code As CategoryCode,
    c.Name As CategoryName,
    k.Code AS ProductCode,
    k.Name AS ProductName
FROM Res_MenuCategory C
LEFT JOIN Res_MenuCategory_Product cp on cp.MenuCategoryCode = c.Code
LEFT JOIN Kala k on cp.ProductCode = k.Code";

      return await _connectionContext.QueryAsync<CategoriesWithProducts>(sql);
   }

   private async Task<IEnumerable<ProductUnitDto>> GetProductUnitsAsync(long productCode)
   {

      // Lists every unit linked to the product; a null DecimalCount is read as 0.
      string sql =
   @"SELECT 
Ku.Code,
ISNULL(Ku.DecimalCount,0) AS DecimalCount
FROM LinkKala_Unit Li
INNER JOIN Kala_Unit Ku ON Ku.Code = Li.CodeUnit         
WHERE Li.CodeKala = @ProductCode";

      return await _connectionContext.QueryAsync<ProductUnitDto>(sql, new { ProductCode = productCode });
   }

   private async Task<IEnumerable<MenuCategoryProductDto>> GetProductsByCategoryAsync(
      short code,
      short? priceListTypeCode,
      long? productCode = null,
      string productName = null,
      short? menuCode = null)
   {
      var parameters = new DynamicParameters();
      string condition;

      // Modes are chosen in order: a product code wins over a name, and either of them filters by
      // menu instead of by the category code, which is then ignored.
      if (productCode.HasValue)
      {
         condition = "Ct.Code = @ProductCode AND Rme.Code = @MenuCode";
         parameters.Add("@ProductCode", productCode.Value);
         parameters.Add("@MenuCode", menuCode);
      }
      else if (!string.IsNullOrWhiteSpace(productName))
      {
         // Every word must appear in the product name: "green tea" gives Ct.Name LIKE @Word0 AND
         // Ct.Name LIKE @Word1 with '%green%' and '%tea%'.
         var words = productName.Split(' ', StringSplitOptions.RemoveEmptyEntries);
         var likeConditions = new List<string>();

         for (int i = 0; i < words.Length; i++)
         {
            string paramName = $"@Word{i}";
            likeConditions.Add("Ct.Name LIKE " + paramName);
            parameters.Add(paramName, "%" + words[i] + "%");
         }

         condition = "(" + string.Join(" AND ", likeConditions) + ") AND Rme.Code = @MenuCode";
         parameters.Add("@MenuCode", menuCode);
      }
      else
      {
         condition = "Mn.MenuCategoryCode = @Code";
         parameters.Add("@Code", code);
      }

      // A null price-list type gives 0, so the column is Sl.Price0, matching
      // GetProductsByMenuAsync.
      string priceColumn = $"Sl.Price{priceListTypeCode.GetValueOrDefault()}";

      // Unlike GetProductsByMenuAsync these joins are left joins, so in category mode a product
      // without a matching price row still appears with a null Price; ordering follows the link
      // row's OrderNo.
      string sql =
          $@"SELECT DISTINCT
    Code = Mn.ProductCode,
    Name = LTRIM(RTRIM(ISNULL(Pr.Name, Ct.Name))),
    Id = Ct.Shenaseh + ISNULL('-' + CAST(Pr.Code AS varchar), ''),
    Mn.Color,
    UnitCode = Ct.Unit,
    PropertyCode = Pr.Code,
    Price = {priceColumn},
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
LEFT JOIN Res_MenuCategory Rmc
    ON Rmc.Code = Mn.MenuCategoryCode
LEFT JOIN Res_Menu_MenuCategory Rmmc
    ON Rmmc.CategoryCode = Rmc.Code
LEFT JOIN Res_Menu Rme
    ON Rme.Code = Rmmc.MenuCode
LEFT JOIN An_PartProperty Pr
    ON Pr.CodeKala = Mn.ProductCode
LEFT JOIN Sl_PriceList Sl
    ON Sl.CodeKala = Mn.ProductCode
   AND ISNULL(Sl.CodePartProperty, 0) = ISNULL(Pr.Code, 0)
   AND Sl.CodeUnit = Ct.Unit
WHERE {condition}
ORDER BY Mn.OrderNo";

      return await _connectionContext.QueryAsync<MenuCategoryProductDto>(sql, parameters);
   }

   private (string Sql, DynamicParameters Parameters) BuildWhereClause(List<long?> productCodes, short? menuCode)
   {
      var where = new List<string>
      {
      };
      var parameters = new DynamicParameters();


      // A null or empty product list adds no product filter.
      if (productCodes != null && productCodes is not null && productCodes.Any())
      {
         where.Add("Ct.Code IN @ProductCodes");
         parameters.Add("@ProductCodes", productCodes);
      }

      if (menuCode.HasValue)
      {
         where.Add("Rme.Code = @MenuCode");
         parameters.Add("@MenuCode", menuCode.Value);
      }

      // With neither filter set the clause is " 1=1", so the query returns every linked product;
      // the leading space keeps the text apart from WHERE.
      return (where.Any() ? " " + string.Join(" AND ", where) : " 1=1", parameters);
   }
}
