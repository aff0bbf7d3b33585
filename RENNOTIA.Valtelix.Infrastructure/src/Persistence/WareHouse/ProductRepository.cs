/*
 * Maps products between the Product entity and the Kala table with its link tables, and answers
 * product lookups for lists, combos, pricing, stock and validation. InsertAsync and UpdateAsync
 * write the Kala row from GetParam and then call SaveDetailsAsync, which rewrites every child list
 * under the product's code, so that code must be final first. Reads are built from the shared
 * ProductSelect and LiteColumns fragments, which some methods extend or alter by replacing text.
 * Stock sums RizFactor quantities times their conversion ratio over a fiscal year's Factor rows
 * with IsEbtal 0 or null, whose FactorTypes row has StateMojodi 1 (one method also admits 2).
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

/// <summary>
/// Products live in Kala (Shenaseh is the string id, Unit the main unit, ParentCode the group,
/// State_SerialKala the tracking states, TaxType the tax type, Sefaresh_Max the order maximum,
/// CodeMoein/CodeTafsili/CodeMHazineh/CodeProject the sale service account and the Purchase*
/// columns the purchase one). Barcodes live in An_BarCodeKala, permitted stores in
/// An_linkKalaAnbar, units in LinkKala_Unit and AN_SecondaryKalaUnits, variants in
/// An_PartProperty, modifiers in Sl_Product_Modifier and default summaries in
/// Sl_Product_DefaultSummary.
/// </summary>
internal sealed class ProductRepository : GenericRepository, IProductRepository
{
    /// <summary>
    /// _translate and _tokenHelper are used only by InsertLogAsync, for the log's table label and
    /// the current user's code.
    /// </summary>
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public ProductRepository(IConnectionContext connectionContext, ITranslate translate, ITokenHelper tokenHelper) : base(connectionContext)
    {
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// A column list without FROM. Callers append their own columns and joins and must alias Kala
    /// as Ka, Kala_Unit as Un and Kala_Grp as Gr. Null CanSale and CanReturn default to 1, other
    /// null flags to 0, tracking states to '0', and HasPicThumb is 1 only for a non-empty image.
    /// GetProductByCode replaces the text "TrackingStates =", so renaming that column here changes
    /// what it reads.
    /// </summary>
    private const string ProductSelect = @"SELECT 
   Ka.Code,
   Ka.Name,
   Id = Ka.Shenaseh,
   Ka.TechnicalCode,
   UnitCode = Ka.Unit,
   UnitName = Un.Name,
   UnitDecimalCount = ISNULL(Un.DecimalCount,0),
   GroupCode = Ka.ParentCode,
   GroupName = Gr.Name,
   Ka.Made,
   Ka.Model,
   Ka.Shelf,
   Summary = Ka.Tozihat,
   Ka.OrderCountAlarm,
   Ka.OrderCountDefault,
   OrderCountMax = Ka.Sefaresh_Max,
   Ka.Weight,
   Ka.Volume,
   Ka.FinanceDepartmentGroup,
   CanSale = ISNULL(Ka.CanSale,1),
   CanReturn = ISNULL(Ka.CanReturn,1),
   IsServices = ISNULL(Ka.IsServices,0),
   IsInEShop = ISNULL(Ka.IsInEShop,0),
   TaxInPrice = ISNULL(Ka.TaxInPrice,0),
   Ka.BuyPrice,
   Ka.SalePrice,
   TrackingStates = ISNULL(Ka.State_SerialKala,'0'),
   Ka.TaxId,
   TaxTypeCode = Ka.TaxType,
   BarcodeTypeCode = ISNULL(Ka.BarcodeType,0),
   NatureCode = Ka.Nature,
   HasPicThumb = CASE WHEN Ka.PicThumb IS NULL OR DATALENGTH(Ka.PicThumb) = 0 THEN 0 ELSE 1 END";

    public async Task InsertAsync(Product entity)
    {
        // A positive Code is kept by SET @Code = @Code; otherwise MAX+1 over Kala is used, e.g. 41
        // when the highest is 40. The service account columns are not part of this insert;
        // SaveDetailsAsync writes them.
        var sql = @$"{(entity.Code > 0 ? "SET @Code = @Code" : "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Kala)")}
INSERT INTO Kala(
   Code,
   Name,
   Shenaseh,
   Made,
   BuyPrice,
   SalePrice,
   IsServices,
   BarcodeType,
   TaxInPrice,
   CanReturn,
   PicThumb,
   TechnicalCode,
   TaxId,
   FinanceDepartmentGroup,
   State_SerialKala,
   TaxType,
   IsInEShop,
   Model,
   Shelf,
   Sefaresh_Max,
   OrderCountDefault,
   OrderCountAlarm,
   Tozihat,
   CanSale,
   Unit,
   ParentCode,
   Weight,
   Volume,
   Nature)
VALUES(
   @Code,
   @Name,
   @Id,
   @Made,
   @BuyPrice,
   @SalePrice,
   @IsServices,
   @BarcodeType,
   @TaxInPrice,
   @CanReturn,
   @PicThumb,
   @TechnicalCode,
   @TaxId,
   @FinanceDepartmentGroup,
   @TrackingState,
   @TaxTypeCode,
   @IsInEShop,
   @Model,
   @Shelf,
   @OrderCountMax,
   @OrderCountDefault,
   @OrderCountAlarm,
   @Summary,
   @CanSale,
   @UnitCode,
   @GroupCode,
   @Weight,
   @Volume,
   @NatureCode)
SELECT @Code";

        // The code returned by SELECT @Code is stored on the entity before SaveDetailsAsync runs.
        // SaveDetailsAsync keys every child row on entity.Code, so for a new product this order
        // matters.
        entity.Code = await _connectionContext.ExecuteScalarAsync<long>(sql, GetParam(entity));
        await SaveDetailsAsync(entity);
    }

    public async Task UpdateAsync(Product entity)
    {
        // Parameter names follow the entity, not the columns: @Id fills Shenaseh and @GroupCode
        // fills ParentCode, the same mapping InsertAsync uses.
        var sql = @"UPDATE Kala 
SET Name = @Name,
   Shenaseh = @Id,
   Made = @Made,
   BuyPrice = @BuyPrice,
   SalePrice = @SalePrice,
   IsServices = @IsServices,
   BarcodeType = @BarcodeType,
   TaxInPrice = @TaxInPrice,
   CanReturn = @CanReturn,
   PicThumb = @PicThumb,
   TechnicalCode = @TechnicalCode,
   TaxId = @TaxId,
   FinanceDepartmentGroup = @FinanceDepartmentGroup,
   State_SerialKala = @TrackingState,
   TaxType = @TaxTypeCode,
   IsInEShop = @IsInEShop,
   Model = @Model,
   Shelf = @Shelf,
   Sefaresh_Max = @OrderCountMax,
   OrderCountDefault = @OrderCountDefault,
   OrderCountAlarm = @OrderCountAlarm,
   Tozihat = @Summary,
   CanSale = @CanSale,
   Unit = @UnitCode,
   ParentCode = @GroupCode,
   Weight = @Weight,
   Volume = @Volume,
   Nature = @NatureCode
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, GetParam(entity));
        await SaveDetailsAsync(entity);
    }

    /// <summary>
    /// Flattens the entity for every Kala statement. A null sale or purchase service account makes
    /// all four of its codes null, so SaveDetailsAsync clears those columns.
    /// </summary>
    private static object GetParam(Product entity) => new
    {
        entity.Code,
        entity.Name,
        entity.Id,
        entity.Made,
        entity.BuyPrice,
        entity.SalePrice,
        entity.IsServices,
        entity.BarcodeType,
        entity.TaxInPrice,
        entity.CanReturn,
        entity.PicThumb,
        entity.TechnicalCode,
        entity.TaxId,
        entity.FinanceDepartmentGroup,
        entity.TrackingState,
        entity.TaxTypeCode,
        entity.IsInEShop,
        entity.Model,
        entity.Shelf,
        entity.OrderCountMax,
        entity.OrderCountDefault,
        entity.OrderCountAlarm,
        entity.Summary,
        entity.CanSale,
        entity.UnitCode,
        entity.GroupCode,
        entity.Weight,
        entity.Volume,
        entity.NatureCode,
        SaleSubsidiaryCode = entity.SaleServiceAccount?.SubsidiaryCode,
        SaleDetailCode = entity.SaleServiceAccount?.DetailCode,
        SaleCostCenterCode = entity.SaleServiceAccount?.CostCenterCode,
        SaleProjectCode = entity.SaleServiceAccount?.ProjectCode,
        PurchaseSubsidiaryCode = entity.PurchaseServiceAccount?.SubsidiaryCode,
        PurchaseDetailCode = entity.PurchaseServiceAccount?.DetailCode,
        PurchaseCostCenterCode = entity.PurchaseServiceAccount?.CostCenterCode,
        PurchaseProjectCode = entity.PurchaseServiceAccount?.ProjectCode,
    };

    /// <summary>
    /// Rewrites the product's service accounts, barcodes, stores, units, variants and modifiers from
    /// the entity. Stored variants keep their codes; new ones take the next free code.
    /// </summary>
    private async Task SaveDetailsAsync(Product entity)
    {
        var code = entity.Code;

        // Runs for both inserts and updates and writes all eight account columns, nulls included.
        await _connectionContext.ExecuteAsync(@"UPDATE Kala 
SET CodeMoein = @SaleSubsidiaryCode,
   CodeTafsili = @SaleDetailCode,
   CodeMHazineh = @SaleCostCenterCode,
   CodeProject = @SaleProjectCode,
   PurchaseCodeMoein = @PurchaseSubsidiaryCode,
   PurchaseCodeTafsili = @PurchaseDetailCode,
   PurchaseCodeMHazineh = @PurchaseCostCenterCode,
   PurchaseCodeProject = @PurchaseProjectCode
WHERE Code = @Code", GetParam(entity));

        // Barcodes, store links and both unit tables are cleared and refilled from the entity;
        // unlike variants, no existing row is kept.
        await _connectionContext.ExecuteAsync(@"DELETE An_BarCodeKala WHERE CodeKala = @Code
DELETE An_linkKalaAnbar WHERE CodeKala = @Code
DELETE AN_SecondaryKalaUnits WHERE CodeKala = @Code
DELETE LinkKala_Unit WHERE CodeKala = @Code", new { Code = code });

        foreach (var barcode in entity.Barcodes)
            await _connectionContext.ExecuteAsync("INSERT INTO An_BarCodeKala(CodeKala, BarCode) VALUES(@Code, @Barcode)",
                new { Code = code, Barcode = barcode });

        foreach (var storeCode in entity.Stores)
            await _connectionContext.ExecuteAsync("INSERT INTO An_linkKalaAnbar(CodeKala, CodeAnbar) VALUES(@Code, @StoreCode)",
                new { Code = code, StoreCode = storeCode });

        // The main unit link goes first, and a secondary unit with the main unit's code is skipped
        // so it is not written twice: main 3 with secondaries 3 and 5 writes 3, then 5. Without a
        // main link, every secondary unit is written.
        var units = new List<ProductSecondaryUnit>();
        if (entity.MainUnitLink is not null)
            units.Add(entity.MainUnitLink);
        units.AddRange(entity.SecondaryUnits.Where(u => entity.MainUnitLink is null || u.UnitCode != entity.MainUnitLink.UnitCode));

        // Each unit writes one LinkKala_Unit row and one AN_SecondaryKalaUnits row with its ratio,
        // weight, volume and flags, so both tables hold the same unit codes for the product.
        foreach (var unit in units)
            await _connectionContext.ExecuteAsync(@"INSERT INTO LinkKala_Unit(CodeKala, CodeUnit) VALUES(@Code, @UnitCode)
INSERT INTO AN_SecondaryKalaUnits(CodeKala, CodeUnit, ZaribTabdil, Weight, Volume, IsVariableRate, IsDefault) 
VALUES(@Code, @UnitCode, @Ratio, @Weight, @Volume, @IsVariableRate, @IsDefault)",
                new { Code = code, unit.UnitCode, unit.Ratio, unit.Weight, unit.Volume, unit.IsVariableRate, unit.IsDefault });

        // Up to five property names map to PropertyName1 to PropertyName5 by position. A missing
        // position becomes null and clears its column, and names past the fifth are not stored.
        await _connectionContext.ExecuteAsync(@"UPDATE Kala 
SET PropertyName1 = @Name1,
   PropertyName2 = @Name2,
   PropertyName3 = @Name3,
   PropertyName4 = @Name4,
   PropertyName5 = @Name5
WHERE Code = @Code", new
        {
            Code = code,
            Name1 = entity.PropertyNames.ElementAtOrDefault(0),
            Name2 = entity.PropertyNames.ElementAtOrDefault(1),
            Name3 = entity.PropertyNames.ElementAtOrDefault(2),
            Name4 = entity.PropertyNames.ElementAtOrDefault(3),
            Name5 = entity.PropertyNames.ElementAtOrDefault(4),
        });

        // Variants with a code are kept and updated, and any stored variant not in this list is
        // deleted. When no variant has a code, the NOT IN clause is dropped, so all of the
        // product's variants are deleted.
        var keptCodes = entity.PropertyValues.Where(p => p.Code.HasValue).Select(p => p.Code!.Value).ToList();
        await _connectionContext.ExecuteAsync("DELETE An_PartProperty WHERE CodeKala = @Code" + (keptCodes.Any() ? " AND Code NOT IN @KeptCodes" : ""),
            new { Code = code, KeptCodes = keptCodes });

        foreach (var value in entity.PropertyValues)
        {
            // Name joins the non-blank values with single spaces: Value1 "Red", a blank Value2 and
            // Value3 "XL" give "Red XL".
            var param = new
            {
                value.Code,
                ProductCode = code,
                value.Barcode,
                value.Value1,
                value.Value2,
                value.Value3,
                value.Value4,
                value.Value5,
                value.ColorValue1,
                value.ColorValue2,
                value.ColorValue3,
                value.ColorValue4,
                value.ColorValue5,
                value.OrderCountAlarm,
                value.OrderCountDefault,
                value.BuyPrice,
                value.Shelf,
                value.SalePrice,
                Name = string.Join(" ", new[] { value.Value1, value.Value2, value.Value3, value.Value4, value.Value5 }.Where(v => !string.IsNullOrWhiteSpace(v)))
            };

            // The update also matches CodeKala, so a code that belongs to another product changes
            // nothing. A new variant takes MAX+1 over the whole An_PartProperty table, read as
            // each insert runs, so two new variants in one save get consecutive codes.
            if (value.Code.HasValue)
                await _connectionContext.ExecuteAsync(@"UPDATE An_PartProperty 
SET Name = @Name,
   BarcodePart = @Barcode,
   Value1 = @Value1,
   Value2 = @Value2,
   Value3 = @Value3,
   Value4 = @Value4,
   Value5 = @Value5,
   ColorValue1 = @ColorValue1,
   ColorValue2 = @ColorValue2,
   ColorValue3 = @ColorValue3,
   ColorValue4 = @ColorValue4,
   ColorValue5 = @ColorValue5,
   OrderCountAlarm = @OrderCountAlarm,
   OrderCountDefault = @OrderCountDefault,
   BuyPrice = @BuyPrice,
   Shelf = @Shelf,
   SalePrice = @SalePrice
WHERE Code = @Code AND CodeKala = @ProductCode", param);
            else
                await _connectionContext.ExecuteAsync(@"INSERT INTO An_PartProperty(
   Code, CodeKala, Name, BarcodePart, Value1, Value2, Value3, Value4, Value5,
   ColorValue1, ColorValue2, ColorValue3, ColorValue4, ColorValue5,
   OrderCountAlarm, OrderCountDefault, BuyPrice, Shelf, SalePrice)
SELECT ISNULL(MAX(Code),0)+1, @ProductCode, @Name, @Barcode, @Value1, @Value2, @Value3, @Value4, @Value5,
   @ColorValue1, @ColorValue2, @ColorValue3, @ColorValue4, @ColorValue5,
   @OrderCountAlarm, @OrderCountDefault, @BuyPrice, @Shelf, @SalePrice
FROM An_PartProperty", param);
        }

        // Modifier links are replaced as a whole; a save never touches default summary links.
        await DeleteModifierAsync(code);
        foreach (var modifierCode in entity.Modifiers)
            await InsertModifierAsync(modifierCode, code);
    }

    public async Task DeleteAsync(long code)
    {
        // Child rows, including modifier and default summary links, are deleted before the Kala
        // row, in one batch sharing @Code.
        var sql = @"DELETE An_BarCodeKala WHERE CodeKala = @Code
DELETE An_linkKalaAnbar WHERE CodeKala = @Code
DELETE AN_SecondaryKalaUnits WHERE CodeKala = @Code
DELETE LinkKala_Unit WHERE CodeKala = @Code
DELETE An_PartProperty WHERE CodeKala = @Code
DELETE Sl_Product_Modifier WHERE ProductCode = @Code
DELETE Sl_Product_DefaultSummary WHERE ProductCode = @Code
DELETE Kala WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    public async Task<ResultSet<ProductDto>> GetAllAsync(bool picThumb = false, long? storeCode = null, long? groupCode = null,
        string? filter = null, string? sort = null, int pageNo = 0, string? fields = null, string? selectionCriteria = null)
    {
        // The inner query is wrapped so that filter, sort and the selection list can use the
        // output names. PicThumb is selected only when asked for, otherwise NULL. Barcodes and
        // Stores are comma lists built with FOR XML PATH, with STUFF dropping the leading comma;
        // Barcodes falls back to '' but Stores stays NULL when there are no links. With a store
        // code, a product appears when it is linked to that store or the store has IsAllKalacredit
        // set. An unknown store returns no rows, because Anbar is inner-joined.
        var sql = $@"SELECT * FROM (
{ProductSelect},
   PicThumb = {(picThumb ? "Ka.PicThumb" : "NULL")},
   Barcodes = ISNULL(STUFF((SELECT ',' + Br.BarCode FROM An_BarCodeKala Br WHERE Br.CodeKala = Ka.Code FOR XML PATH('')),1,1,''),''),
   Stores = STUFF((SELECT ',' + CAST(Li.CodeAnbar as varchar) FROM An_linkKalaAnbar Li WHERE Li.CodeKala = Ka.Code FOR XML PATH('')),1,1,'')
FROM Kala Ka
LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode
{(storeCode.HasValue ? "INNER JOIN Anbar An ON An.Code = @StoreCode LEFT JOIN An_linkKalaAnbar Ls ON Ls.CodeKala = Ka.Code AND Ls.CodeAnbar = An.Code" : "")}
WHERE 1=1
{(storeCode.HasValue ? "AND (Ls.CodeKala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0) = 1)" : "")}
{(groupCode.HasValue ? "AND Ka.ParentCode = @GroupCode" : "")}
) T
WHERE 1=1 {(string.IsNullOrWhiteSpace(selectionCriteria) ? "" : "AND Code IN @SelectionCodes")}";

        // selectionCriteria is a comma-separated list of product codes, as in the sibling
        // repositories; empty pieces are dropped.
        var selectionCodes = (selectionCriteria ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(long.Parse).ToList();

        // Every piece of selectionCriteria must parse as a long, or long.Parse throws before the
        // query runs. The list is sent even when empty, and then the SQL does not use it.
        return await GetAllAsync<ProductDto>(sql, filter, pageNo, sort, fields, new { StoreCode = storeCode, GroupCode = groupCode, SelectionCodes = selectionCodes });
    }

    public async Task<ResultSet<ProductItemDto>> GetItemsAsync(long? code = null, long? groupCode = null, long? storeCode = null,
        string? search = null, string? selectedCode = null, int? pageNo = null, string? id = null)
    {
        // The left join to An_PartProperty gives one row per variant, plus one row for a product
        // with no variants. A variant row carries the variant's own name and an id with a suffix:
        // Shenaseh "1025" with variant 7 gives "1025-7".
        var sql = $@"SELECT 
   Ka.Code,
   Name = LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name))),
   Id = Ka.Shenaseh + ISNULL('-' + CAST(Pr.Code as varchar), ''),
   PropertyCode = Pr.Code,
   UnitCode = Ka.Unit,
   UnitName = Un.Name,
   UnitDecimalCount = ISNULL(Un.DecimalCount,0),
   GroupCode = Ka.ParentCode,
   GroupName = Gr.Name
FROM Kala Ka
LEFT JOIN An_PartProperty Pr ON Pr.CodeKala = Ka.Code
LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode
{(storeCode.HasValue ? "INNER JOIN Anbar An ON An.Code = @StoreCode LEFT JOIN An_linkKalaAnbar Li ON Li.CodeKala = Ka.Code AND Li.CodeAnbar = An.Code" : "")}
WHERE 1=1
{(storeCode.HasValue ? "AND (Li.CodeKala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0) = 1)" : "")}
{(code.HasValue ? "AND Ka.Code = @Code" : "")}
{(groupCode.HasValue ? "AND Ka.ParentCode = @GroupCode" : "")}
{(id != null ? "AND Ka.Shenaseh = @Id" : "")}";

        // A null pageNo is passed to GetComboAsync as 0.
        return await GetComboAsync<ProductItemDto>(sql, search, selectedCode, pageNo ?? 0, param: new { Code = code, GroupCode = groupCode, StoreCode = storeCode, Id = id });
    }

    public async Task<ResultSet<ProductItemDto>> GetServiceItemsAsync(string? search = null, string? selectedCode = null)
    {
        // Returns only products flagged IsServices; a null flag counts as not a service.
        var sql = @"SELECT 
   Ka.Code,
   Ka.Name,
   Id = Ka.Shenaseh,
   UnitCode = Ka.Unit,
   UnitName = Un.Name,
   UnitDecimalCount = ISNULL(Un.DecimalCount,0),
   GroupCode = Ka.ParentCode,
   GroupName = Gr.Name
FROM Kala Ka
LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode
WHERE ISNULL(Ka.IsServices,0) = 1";

        return await GetComboAsync<ProductItemDto>(sql, search, selectedCode);
    }

    public async Task<ResultSet<ProductLiteDto>> GetAllLiteAsync(long? groupCode = null, string? filter = null, string? sort = null, int pageNo = 0)
    {
        // Filters by group only and reads LiteColumns with no joins, so no unit or group names
        // come back.
        var sql = $@"SELECT {LiteColumns}
FROM Kala Ka
WHERE 1=1
{(groupCode.HasValue ? "AND Ka.ParentCode = @GroupCode" : "")}";

        return await GetAllAsync<ProductLiteDto>(sql, filter, pageNo, sort, param: new { GroupCode = groupCode });
    }

    /// <summary>
    /// Shared by GetAllLiteAsync, the shipping-cost and service-charge lookups, and GetLiteAsync.
    /// GetLiteAsync replaces the exact texts "Ka.Name," and "Id = Ka.Shenaseh,", so rewording
    /// either line here stops its variant swap without any error. Null TaxType and Nature read as
    /// 0.
    /// </summary>
    private const string LiteColumns = @"
   Ka.Code,
   Ka.Name,
   TrackingStates = ISNULL(Ka.State_SerialKala,'0'),
   Id = Ka.Shenaseh,
   UnitCode = Ka.Unit,
   IsServices = ISNULL(Ka.IsServices,0),
   CanSale = ISNULL(Ka.CanSale,1),
   CanReturn = ISNULL(Ka.CanReturn,1),
   GroupCode = Ka.ParentCode,
   TaxTypeCode = ISNULL(Ka.TaxType,0),
   TaxInPrice = ISNULL(Ka.TaxInPrice,0),
   Nature = ISNULL(Ka.Nature,0)";

    public async Task<string?> GetNameByIdAsync(string id, long? propertyCode = null)
    {
        // Without a property code, the OUTER APPLY supplies a null name, so the product name is
        // returned. With one, a missing variant also falls back to the product name. When several
        // products share the id, the first row is used.
        var sql = $@"SELECT LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name))) 
FROM Kala Ka
{(propertyCode.HasValue ? "LEFT JOIN An_PartProperty Pr ON Pr.CodeKala = Ka.Code AND Pr.Code = @PropertyCode" : "OUTER APPLY (SELECT Name = NULL) Pr")}
WHERE Ka.Shenaseh = @Id";

        return await _connectionContext.ExecuteScalarAsync<string?>(sql, new { Id = id, PropertyCode = propertyCode });
    }

    /// <summary>
    /// Returns null, despite the non-nullable type, when the code does not exist; otherwise it
    /// fills each child list with its own query.
    /// </summary>
    public async Task<ProductDetailDto> GetProductByCode(long code)
    {
        // The detail's TrackingStates is a list, filled from State_SerialKala below; the select's text column is read under another name.
        var sql = $@"{ProductSelect.Replace("TrackingStates =", "TrackingStatesText =")},
   Ka.PicThumb,
   TaxTypeName = Tx.Name
FROM Kala Ka
LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode
LEFT JOIN Sl_Tax Tx ON Tx.Code = Ka.TaxType
WHERE Ka.Code = @Code";

        var product = await _connectionContext.QueryFirstOrDefaultAsync<ProductDetailDto>(sql, new { Code = code });
        if (product is null)
            return null!;

        // The service accounts come back only when their subsidiary account is set; the caller
        // looks up the detail, cost center and project names.
        product.SaleServiceAccount = (await _connectionContext.QueryFirstOrDefaultAsync<AccountDto>(@"SELECT 
   SubsidiaryCode = Ka.CodeMoein,
   SubsidiaryName = M.Name,
   DetailCode = Ka.CodeTafsili,
   CostCenterCode = Ka.CodeMHazineh,
   ProjectCode = Ka.CodeProject
FROM Kala Ka
LEFT JOIN TblMoain M ON M.Code = Ka.CodeMoein
WHERE Ka.Code = @Code AND Ka.CodeMoein IS NOT NULL", new { Code = code }))!;
        product.PurchaseServiceAccount = (await _connectionContext.QueryFirstOrDefaultAsync<AccountDto>(@"SELECT 
   SubsidiaryCode = Ka.PurchaseCodeMoein,
   SubsidiaryName = M.Name,
   DetailCode = Ka.PurchaseCodeTafsili,
   CostCenterCode = Ka.PurchaseCodeMHazineh,
   ProjectCode = Ka.PurchaseCodeProject
FROM Kala Ka
LEFT JOIN TblMoain M ON M.Code = Ka.PurchaseCodeMoein
WHERE Ka.Code = @Code AND Ka.PurchaseCodeMoein IS NOT NULL", new { Code = code }))!;

        product.Barcodes = await _connectionContext.QueryAsync<string>(
            "SELECT BarCode FROM An_BarCodeKala WHERE CodeKala = @Code", new { Code = code });
        product.SecondaryUnits = await GetUnitLinkDetailAsync(code);
        // Property names come back in slot order with blanks dropped: PropertyName1 "Color", an
        // empty PropertyName2 and PropertyName3 "Size" give ["Color", "Size"].
        product.PropertyNames = (await _connectionContext.QueryAsync<string?>(@"SELECT Name FROM (
   SELECT Ix = 1, Name = PropertyName1 FROM Kala WHERE Code = @Code UNION ALL
   SELECT 2, PropertyName2 FROM Kala WHERE Code = @Code UNION ALL
   SELECT 3, PropertyName3 FROM Kala WHERE Code = @Code UNION ALL
   SELECT 4, PropertyName4 FROM Kala WHERE Code = @Code UNION ALL
   SELECT 5, PropertyName5 FROM Kala WHERE Code = @Code) T
WHERE ISNULL(Name,'') <> ''
ORDER BY Ix", new { Code = code })).Select(n => n!);
        product.PropertyValues = await _connectionContext.QueryAsync<PropertyValueDto>(@"SELECT 
   Code, Name, Barcode = BarcodePart, Value1, Value2, Value3, Value4, Value5,
   ColorValue1, ColorValue2, ColorValue3, ColorValue4, ColorValue5,
   OrderCountAlarm, OrderCountDefault, Shelf, BuyPrice, SalePrice
FROM An_PartProperty 
WHERE CodeKala = @Code", new { Code = code });
        // State_SerialKala is read again as text and split on commas into ProductTrackingState
        // values, so "1,3" gives two states. A piece that is not an integer makes int.Parse throw.
        var trackingStates = await _connectionContext.ExecuteScalarAsync<string?>(
            "SELECT ISNULL(State_SerialKala,'0') FROM Kala WHERE Code = @Code", new { Code = code });
        product.TrackingStates = (trackingStates ?? "0").Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(s => (Application.Enums.ProductTrackingState)int.Parse(s.Trim()));
        // Lists only stores linked in An_linkKalaAnbar; a store with IsAllKalacredit set is not
        // added.
        product.Stores = await _connectionContext.QueryAsync<CodeNameModel>(@"SELECT An.Code, An.Name 
FROM An_linkKalaAnbar Li 
INNER JOIN Anbar An ON An.Code = Li.CodeAnbar 
WHERE Li.CodeKala = @Code", new { Code = code });
        // Modifiers come back as code and name pairs read through the link table.
        product.Modifiers = await _connectionContext.QueryAsync<CodeNameModel>(@"SELECT T2.Code, T2.Name 
FROM Sl_Product_Modifier T1 
INNER JOIN Sl_ModifierHeader T2 ON T1.ModifierCode = T2.Code 
WHERE T1.ProductCode = @Code", new { Code = code });

        return product;
    }

    public async Task<ProductPriceLiteDto> GetProductPriceByBarcodeAsync(long storeCode, string barcode)
    {
        // Finds a product by barcode that the store may hold, either through a link or because the
        // store has IsAllKalacredit set. The price is Price0 of a price list row for the product's
        // main unit, falling back to SalePrice and then 0.
        var sql = @"SELECT TOP 1 
   Id = Ka.Shenaseh,
   Ka.Name,
   Ka.Code,
   Price = ISNULL(Pl.Price, ISNULL(Ka.SalePrice,0))
FROM Kala Ka
INNER JOIN An_BarCodeKala Br ON Br.CodeKala = Ka.Code
INNER JOIN Anbar An ON An.Code = @StoreCode
LEFT JOIN An_linkKalaAnbar Li ON Li.CodeKala = Ka.Code AND Li.CodeAnbar = An.Code
OUTER APPLY (SELECT TOP 1 Price = P.Price0 FROM Sl_PriceList P WHERE P.CodeKala = Ka.Code AND P.CodeUnit = Ka.Unit) Pl
WHERE Br.BarCode = @Barcode
  AND (Li.CodeKala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0) = 1)";

        // Null when no barcode matches within that store.
        return (await _connectionContext.QueryFirstOrDefaultAsync<ProductPriceLiteDto>(sql, new { StoreCode = storeCode, Barcode = barcode }))!;
    }

    /// <summary>
    /// 0 when no product has the id.
    /// </summary>
    public async Task<long> GetProductCodeAsync(string id) =>
        await _connectionContext.ExecuteScalarAsync<long>("SELECT TOP 1 Code FROM Kala WHERE Shenaseh = @Id", new { Id = id });

    /// <summary>
    /// The next id in the group: the group's full id followed by the next running number.
    /// </summary>
    public async Task<string> GetMaxIdAsync(long productGroupCode)
    {
        var sql = @"SELECT 
   FullId = ISNULL(G3.Id,'') + ISNULL(G2.Id,'') + ISNULL(G1.Id,''),
   Cnt = (SELECT COUNT(*) FROM Kala WHERE ParentCode = G1.Code)
FROM Kala_Grp G1
LEFT JOIN Kala_Grp G2 ON G2.Code = G1.ParentCode
LEFT JOIN Kala_Grp G3 ON G3.Code = G2.ParentCode
WHERE G1.Code = @GroupCode";

        // A missing group gives a default tuple, so the prefix is empty and counting starts at 1.
        var row = await _connectionContext.QueryFirstOrDefaultAsync<(string FullId, int Cnt)>(sql, new { GroupCode = productGroupCode });
        var prefix = row.FullId ?? "";
        // Starts at the group's product count plus one and steps past ids already in use: prefix
        // "1025" with 4 products tries "10255", then "10256" if that is taken.
        var next = row.Cnt + 1;
        while (await _connectionContext.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM Kala WHERE Shenaseh = @Id", new { Id = prefix + next }) > 0)
            next++;
        return prefix + next;
    }

    /// <summary>
    /// True when no other product has the id; code, when given, excludes the product being edited.
    /// </summary>
    public async Task<bool> IsUniqueIdAsync(string id, long? code = null) =>
        await _connectionContext.ExecuteScalarAsync<int>(
            "SELECT COUNT(*) FROM Kala WHERE Shenaseh = @Id" + (code.HasValue ? " AND Code <> @Code" : ""),
            new { Id = id, Code = code }) == 0;

    /// <summary>
    /// Returns those of the given barcodes that other products already hold; Dapper expands the IN
    /// list from the sequence.
    /// </summary>
    public async Task<IEnumerable<string>> GetDuplicateBarcodes(IEnumerable<string> barcodes, long? productCode = null)
    {
        var sql = "SELECT BarCode FROM An_BarCodeKala WHERE BarCode IN @Barcodes"
                  + (productCode.HasValue ? " AND CodeKala <> @ProductCode" : "");

        return await _connectionContext.QueryAsync<string>(sql, new { Barcodes = barcodes, ProductCode = productCode });
    }

    public async Task<ResultSet<ProductReachedOrderCountAlarmDto>> GetAllProductReachedOrderCountAlarm(short fiscalYear)
    {
        // Stock per product and store is the sum of Qty times ZaribTabdil (1 when null) over this
        // fiscal year's Factor rows with IsEbtal 0 or null, whose type has StateMojodi 1. Only
        // products with OrderCountAlarm above 0 are checked. A product is listed once its stock is
        // at or below the alarm, e.g. alarm 10 with stock 8.
        var sql = @"SELECT 
   QtyRemained = SUM(Rz.Qty * ISNULL(Rz.ZaribTabdil,1)),
   StoreCode = Rz.Code_Anbar,
   StoreName = An.Name,
   Ka.Name,
   Ka.Code,
   Id = Ka.Shenaseh,
   UnitName = Un.Name
FROM RizFactor Rz
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala
INNER JOIN Anbar An ON An.Code = Rz.Code_Anbar
LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit
WHERE Rz.SalMali = @FiscalYear
  AND Ft.StateMojodi = 1
  AND ISNULL(Fc.IsEbtal,0) = 0
  AND ISNULL(Ka.OrderCountAlarm,0) > 0
GROUP BY Rz.Code_Anbar, An.Name, Ka.Name, Ka.Code, Ka.Shenaseh, Un.Name, Ka.OrderCountAlarm
HAVING SUM(Rz.Qty * ISNULL(Rz.ZaribTabdil,1)) <= Ka.OrderCountAlarm";

        // Passed to GetAllAsync with its default filter, sort and page.
        return await GetAllAsync<ProductReachedOrderCountAlarmDto>(sql, param: new { FiscalYear = fiscalYear });
    }

    /// <summary>
    /// True when any product uses this as its main unit; HasLinkSecondaryUnitAsync checks
    /// AN_SecondaryKalaUnits instead.
    /// </summary>
    public async Task<bool> HasLinkUnitAsync(long unitCode) =>
        await _connectionContext.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM Kala WHERE Unit = @UnitCode", new { UnitCode = unitCode }) > 0;

    public async Task<bool> HasLinkSecondaryUnitAsync(long unitCode) =>
        await _connectionContext.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM AN_SecondaryKalaUnits WHERE CodeUnit = @UnitCode", new { UnitCode = unitCode }) > 0;

    public async Task<IEnumerable<ProductUnitDto>> GetProductUnitsByShenaseAsync(string productId)
    {
        // Reads units from LinkKala_Unit, which SaveDetailsAsync fills with the main unit link and
        // the secondary units.
        var sql = @"SELECT 
   Ku.Code,
   DecimalCount = ISNULL(Ku.DecimalCount,0)
FROM LinkKala_Unit Li
INNER JOIN Kala_Unit Ku ON Ku.Code = Li.CodeUnit
INNER JOIN Kala Ka ON Ka.Code = Li.CodeKala
WHERE Ka.Shenaseh = @ProductId";

        return await _connectionContext.QueryAsync<ProductUnitDto>(sql, new { ProductId = productId });
    }

    public async Task<bool> HasLinkStoreAsync(long storeCode) =>
        await _connectionContext.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM An_linkKalaAnbar WHERE CodeAnbar = @StoreCode", new { StoreCode = storeCode }) > 0;

    public async Task<IEnumerable<StoreDto>> GetProductStoreByShenaseAsync(string productId)
    {
        // Each store is paired with the products that carry the id. It is kept when linked or when
        // it has IsAllKalacredit set, so a store can appear more than once if several products
        // share the id.
        var sql = @"SELECT 
   An.Code,
   An.Name
FROM Anbar An
CROSS JOIN Kala Ka
LEFT JOIN An_linkKalaAnbar Li ON Li.CodeKala = Ka.Code AND Li.CodeAnbar = An.Code
WHERE Ka.Shenaseh = @ProductId
  AND (Li.CodeKala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0) = 1)";

        return await _connectionContext.QueryAsync<StoreDto>(sql, new { ProductId = productId });
    }

    public async Task<long> GetTopValidStoreAsync(long productCode)
    {
        // Returns the lowest store code the product may use under the same link or IsAllKalacredit
        // rule, or 0 when there is none.
        var sql = @"SELECT TOP 1 An.Code
FROM Anbar An
LEFT JOIN An_linkKalaAnbar Li ON Li.CodeKala = @ProductCode AND Li.CodeAnbar = An.Code
WHERE Li.CodeKala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0) = 1
ORDER BY An.Code";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { ProductCode = productCode });
    }

    public async Task<ResultSet<ProductInventoryDto>> GetInventoryGroupByStore(short fiscalYear, bool isEffectiveInventory = true,
        long? productCode = null, long? propertyCode = null, string? toDateLocal = null, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // isEffectiveInventory true counts only StateMojodi 1 types; false counts 1 and 2.
        // Quantities are converted by ZaribTabdil and summed per product and store. Unlike
        // GetInventoryAsync, the date limit here is the string toDateLocal compared with Fc.DateF.
        var sql = $@"SELECT 
   Ka.Name,
   Ka.Code,
   Id = Ka.Shenaseh,
   StoreCode = Rz.Code_Anbar,
   StoreName = An.Name,
   InventoryAmount = SUM(Rz.Qty * ISNULL(Rz.ZaribTabdil,1)),
   UnitCode = Ka.Unit,
   UnitName = Un.Name,
   UnitDecimalCount = ISNULL(Un.DecimalCount,0)
FROM RizFactor Rz
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala
INNER JOIN Anbar An ON An.Code = Rz.Code_Anbar
LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit
WHERE Rz.SalMali = @FiscalYear
  AND ISNULL(Fc.IsEbtal,0) = 0
  {(isEffectiveInventory ? "AND Ft.StateMojodi = 1" : "AND Ft.StateMojodi IN (1,2)")}
  {(productCode.HasValue ? "AND Rz.Code_kala = @ProductCode" : "")}
  {(propertyCode.HasValue ? "AND Rz.CodePartProperty = @PropertyCode" : "")}
  {(toDateLocal != null ? "AND Fc.DateF <= @ToDateLocal" : "")}
GROUP BY Ka.Name, Ka.Code, Ka.Shenaseh, Rz.Code_Anbar, An.Name, Ka.Unit, Un.Name, Un.DecimalCount";

        return await GetAllAsync<ProductInventoryDto>(sql, filter, pageNo, sort,
            param: new { FiscalYear = fiscalYear, ProductCode = productCode, PropertyCode = propertyCode, ToDateLocal = toDateLocal });
    }

    /// <summary>
    /// True when another product already has exactly this name, the opposite sense to
    /// IsUniqueIdAsync.
    /// </summary>
    public async Task<bool> IsDuplicatedAsync(string name, long? code = null) =>
        await _connectionContext.ExecuteScalarAsync<int>(
            "SELECT COUNT(*) FROM Kala WHERE Name = @Name" + (code.HasValue ? " AND Code <> @Code" : ""),
            new { Name = name, Code = code }) > 0;

    public async Task<bool> IsExiteAsync(long code, CancellationToken cancellationToken = default) =>
        await _connectionContext.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM Kala WHERE Code = @Code", new { Code = code }) > 0;

    /// <summary>
    /// Without a code, any product counts.
    /// </summary>
    public async Task<bool> IsVariableRateUnitExistsAsync(long? code = null) =>
        await _connectionContext.ExecuteScalarAsync<int>(
            "SELECT COUNT(*) FROM AN_SecondaryKalaUnits WHERE ISNULL(IsVariableRate,0) = 1" + (code.HasValue ? " AND CodeKala = @Code" : ""),
            new { Code = code }) > 0;

    public async Task<IEnumerable<SecondaryUnitDto>> GetUnitLinkDetailAsync(long? productCode = null)
    {
        // Without a product code, the secondary units of every product are returned.
        var sql = @"SELECT 
   Un.Name,
   Un.Code,
   Ratio = Se.ZaribTabdil,
   Se.Weight,
   Se.Volume,
   ProductCode = Se.CodeKala,
   IsVariableRate = ISNULL(Se.IsVariableRate,0),
   IsDefault = ISNULL(Se.IsDefault,0)
FROM AN_SecondaryKalaUnits Se
INNER JOIN Kala_Unit Un ON Un.Code = Se.CodeUnit"
                  + (productCode.HasValue ? " WHERE Se.CodeKala = @ProductCode" : "");

        return await _connectionContext.QueryAsync<SecondaryUnitDto>(sql, new { ProductCode = productCode });
    }

    public async Task<decimal> GetInventoryAsync(short fiscalYear, DateTime toDate, long storeCode, long unitCode, long code, long? propertyCode = null)
    {
        // Sums stock in base units up to the end of toDate's day, since both sides are cast to
        // date, then divides by the requested unit's ratio: 24 base units at ratio 12 give 2. When
        // the unit is not a secondary unit of the product, the divisor is 1; with no stock rows
        // the result is 0.
        var sql = @"SELECT ISNULL(SUM(Rz.Qty * ISNULL(Rz.ZaribTabdil,1)),0) / ISNULL(MAX(Se.ZaribTabdil),1)
FROM RizFactor Rz
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
LEFT JOIN AN_SecondaryKalaUnits Se ON Se.CodeKala = Rz.Code_kala AND Se.CodeUnit = @UnitCode
WHERE Rz.SalMali = @FiscalYear
  AND Ft.StateMojodi = 1
  AND ISNULL(Fc.IsEbtal,0) = 0
  AND Rz.Code_Anbar = @StoreCode
  AND Rz.Code_kala = @Code
  AND CAST(Fc.DateM as date) <= CAST(@ToDate as date)"
                  + (propertyCode.HasValue ? " AND Rz.CodePartProperty = @PropertyCode" : "");

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql,
            new { FiscalYear = fiscalYear, ToDate = toDate, StoreCode = storeCode, UnitCode = unitCode, Code = code, PropertyCode = propertyCode });
    }

    public async Task<ResultSet<ProductInGroupDto>> GetAllInGroup(long groupCode, string? filter = null, string? sort = null, int pageNo = 0)
    {
        // Lists the id, name and group of each product in one group, paged through GetAllAsync.
        var sql = @"SELECT 
   Id = Ka.Shenaseh,
   Ka.Name,
   GroupCode = Ka.ParentCode,
   GroupName = Gr.Name
FROM Kala Ka
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode
WHERE Ka.ParentCode = @GroupCode";

        return await GetAllAsync<ProductInGroupDto>(sql, filter, pageNo, sort, param: new { GroupCode = groupCode });
    }

    public async Task<bool> IsSerialStateExistsAsync(string databaseName)
    {
        // A database name is bracket-quoted with ] doubled and followed by .., so Kala is read
        // from that database; an empty or null name uses the current one. True when any product
        // has a tracking state other than '0'.
        var sql = "SELECT COUNT(*) FROM " + (string.IsNullOrEmpty(databaseName) ? "" : "[" + databaseName.Replace("]", "]]") + "]..")
                  + "Kala WHERE ISNULL(State_SerialKala,'0') <> '0'";

        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }

    /// <summary>
    /// 0 both for a missing product and for a null BuyPrice.
    /// </summary>
    public async Task<decimal> GetDefaultPriceInAsync(long code) =>
        await _connectionContext.ExecuteScalarAsync<decimal>("SELECT ISNULL(BuyPrice,0) FROM Kala WHERE Code = @Code", new { Code = code });

    /// <summary>
    /// 0 when the product does not exist.
    /// </summary>
    public async Task<long> GetMainUnit(long code) =>
        await _connectionContext.ExecuteScalarAsync<long>("SELECT Unit FROM Kala WHERE Code = @Code", new { Code = code });

    /// <summary>
    /// Takes the first product with the id, or 0 when there is none.
    /// </summary>
    public async Task<long> GetMainUnitByIdAsync(string id) =>
        await _connectionContext.ExecuteScalarAsync<long>("SELECT TOP 1 Unit FROM Kala WHERE Shenaseh = @Id", new { Id = id });

    public async Task<ResultSet<CodeNameModel>> GetAllByModifierAsync(short modifierCode)
    {
        var sql = @"SELECT Ka.Code, Ka.Name 
FROM Sl_Product_Modifier T1 
INNER JOIN Kala Ka ON Ka.Code = T1.ProductCode 
WHERE T1.ModifierCode = @ModifierCode";

        return await GetAllAsync<CodeNameModel>(sql, param: new { ModifierCode = modifierCode });
    }

    public async Task<ResultSet<CodeNameModel>> GetAllByDefaultSummaryAsync(short defaultSummaryCode)
    {
        var sql = @"SELECT Ka.Code, Ka.Name 
FROM Sl_Product_DefaultSummary T1 
INNER JOIN Kala Ka ON Ka.Code = T1.ProductCode 
WHERE T1.DefaultSummaryCode = @DefaultSummaryCode";

        return await GetAllAsync<CodeNameModel>(sql, param: new { DefaultSummaryCode = defaultSummaryCode });
    }

    /// <summary>
    /// Adds one link row per call; SaveDetailsAsync clears the product's modifier links before
    /// calling this.
    /// </summary>
    public async Task InsertModifierAsync(short modifierCode, long productCode) =>
        await _connectionContext.ExecuteAsync("INSERT INTO Sl_Product_Modifier(ProductCode, ModifierCode) VALUES(@ProductCode, @ModifierCode)",
            new { ProductCode = productCode, ModifierCode = modifierCode });

    public async Task InsertDefaultSummaryAsync(short defaultSummaryCode, long productCode) =>
        await _connectionContext.ExecuteAsync("INSERT INTO Sl_Product_DefaultSummary(ProductCode, DefaultSummaryCode) VALUES(@ProductCode, @DefaultSummaryCode)",
            new { ProductCode = productCode, DefaultSummaryCode = defaultSummaryCode });

    /// <summary>
    /// Without a modifier code, every modifier link of the product is removed;
    /// DeleteDefaultSummaryAsync follows the same rule.
    /// </summary>
    public async Task DeleteModifierAsync(long productCode, short? modifierCode = null) =>
        await _connectionContext.ExecuteAsync("DELETE Sl_Product_Modifier WHERE ProductCode = @ProductCode" + (modifierCode.HasValue ? " AND ModifierCode = @ModifierCode" : ""),
            new { ProductCode = productCode, ModifierCode = modifierCode });

    public async Task DeleteDefaultSummaryAsync(long productCode, short? defaultSummaryCode = null) =>
        await _connectionContext.ExecuteAsync("DELETE Sl_Product_DefaultSummary WHERE ProductCode = @ProductCode" + (defaultSummaryCode.HasValue ? " AND DefaultSummaryCode = @DefaultSummaryCode" : ""),
            new { ProductCode = productCode, DefaultSummaryCode = defaultSummaryCode });

    /// <summary>
    /// Returns the first product flagged IsShippingCost, or null when none is;
    /// GetServiceChargeProductAsync does the same for IsServiceCharge.
    /// </summary>
    public async Task<ProductLiteDto> GetShippingCostProductAsync() =>
        (await _connectionContext.QueryFirstOrDefaultAsync<ProductLiteDto>($"SELECT TOP 1 {LiteColumns} FROM Kala Ka WHERE ISNULL(Ka.IsShippingCost,0) = 1"))!;

    public async Task<ProductLiteDto> GetServiceChargeProductAsync() =>
        (await _connectionContext.QueryFirstOrDefaultAsync<ProductLiteDto>($"SELECT TOP 1 {LiteColumns} FROM Kala Ka WHERE ISNULL(Ka.IsServiceCharge,0) = 1"))!;

    /// <summary>
    /// False for a missing product as well as for a null flag.
    /// </summary>
    public async Task<bool> IsServicesAsync(long code) =>
        await _connectionContext.ExecuteScalarAsync<bool>("SELECT CAST(ISNULL(IsServices,0) as bit) FROM Kala WHERE Code = @Code", new { Code = code });

    public async Task<ProductLiteDto> GetLiteAsync(long code, long? propertyCode = null)
    {
        // Swaps in the variant's name and id when propertyCode matches a variant of this product.
        // A null propertyCode matches no row, so the plain product values come back.
        var sql = $@"SELECT {LiteColumns.Replace("Ka.Name,", "Name = LTRIM(RTRIM(ISNULL(Pr.Name, Ka.Name))),").Replace("Id = Ka.Shenaseh,", "Id = Ka.Shenaseh + ISNULL('-' + CAST(Pr.Code as varchar), ''),")}
FROM Kala Ka
LEFT JOIN An_PartProperty Pr ON Pr.CodeKala = Ka.Code AND Pr.Code = @PropertyCode
WHERE Ka.Code = @Code";

        return (await _connectionContext.QueryFirstOrDefaultAsync<ProductLiteDto>(sql, new { Code = code, PropertyCode = propertyCode }))!;
    }

    /// <summary>
    /// The user code is 0 when there is no login info. The table label is the translation of a
    /// fixed key, and the key column is named Code.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue) =>
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
            keyValue, "Code", _translate.GetValue("کالا"), "");

    public async Task<decimal> GetCurrentInventoryInStoreAsync(long code, long? propertyCode, long storeCode, short fiscalYear)
    {
        // Current stock in base units for the store, with no date limit and no unit conversion,
        // unlike GetInventoryAsync.
        var sql = @"SELECT ISNULL(SUM(Rz.Qty * ISNULL(Rz.ZaribTabdil,1)),0)
FROM RizFactor Rz
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
WHERE Rz.SalMali = @FiscalYear
  AND Ft.StateMojodi = 1
  AND ISNULL(Fc.IsEbtal,0) = 0
  AND Rz.Code_Anbar = @StoreCode
  AND Rz.Code_kala = @Code"
                  + (propertyCode.HasValue ? " AND Rz.CodePartProperty = @PropertyCode" : "");

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql, new { FiscalYear = fiscalYear, StoreCode = storeCode, Code = code, PropertyCode = propertyCode });
    }
}
