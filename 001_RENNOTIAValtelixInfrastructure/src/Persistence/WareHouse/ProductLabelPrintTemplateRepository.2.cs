using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class ProductLabelPrintTemplateRepository : GenericRepository, IProductLabelPrintTemplateRepository
{
    private readonly ITranslate _translate;
    public ProductLabelPrintTemplateRepository(IConnectionContext connectionContext, ITranslate translate) : base(connectionContext)
    {
        _translate = translate;
    }

    /// <summary>
    /// ایجاد
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public async Task InsertAsync(ProductLabelPrintTemplate entity)
    {
        var sql = @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM BarcodeTemplateTbl)
INSERT INTO BarcodeTemplateTbl(
   Code,
   Name,
   MarginTop,
   MarginBottom,
   MarginRight,
   MarginLeft,
   LabelWidth,
   LabelHeight,
   StandardCode,
   PaperTypeCode,
   PaperWidth,
   LabelMarginRight,
   LabelMarginTop,
   Type)
VALUES(
   @Code,
   @Name,
   @MarginTop,
   @MarginBottom,
   @MarginRight,
   @MarginLeft,
   @LabelWidth,
   @LabelHeight,
   @StandardCode,
   @PaperTypeCode,
   @PaperWidth,
   @LabelMarginRight,
   @LabelMarginTop,
   @Type)";
        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity).Output(entity,x=>x.Code));
    }

    /// <summary>
    /// ویرایش
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public async Task UpdateAsync(ProductLabelPrintTemplate entity)
    {
        var sql = @"UPDATE BarcodeTemplateTbl SET
   Name = @Name,
   MarginTop = @MarginTop,
   MarginBottom = @MarginBottom,
   MarginRight = @MarginRight,
   MarginLeft = @MarginLeft,
   LabelWidth = @LabelWidth,
   LabelHeight = @LabelHeight,
   StandardCode = @StandardCode,
   PaperTypeCode = @PaperTypeCode,
   PaperWidth = @PaperWidth,
   LabelMarginRight = @LabelMarginRight,
   LabelMarginTop = @LabelMarginTop,
   Type = @Type
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity));
    }

    /// <summary>
    /// حذف
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task DeleteAsync(int code)
    {
        var sql =$"DELETE FROM BarcodeTemplateTbl WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// واکشی 
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<ProductLabelPrintTemplateDto> GetAsync(int code)
    {
        var sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<ProductLabelPrintTemplateDto>(sql);
    }

    /// <summary>
    /// واکشی آیتم های قالب چاپ برچسب
    /// </summary>
    /// <param name="search"></param>
    /// <param name="selectedCode"></param>
    /// <param name="pageNo"></param>
    /// <returns></returns>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null, int? pageNo = default)
    {
        var sortBy = GetSortCombo(selectedCode,"Name");
        var filterParam = GetFilterCombo(search,"Code","Name");
        var sql = @"SELECT Code,Name FROM BarcodeTemplateTbl   ";
        return await GetAllAsync<CodeNameModel>(sql,filterParam,pageNo??1,sortBy);
    }

    /// <summary>
    /// ایجاد کوئری واکشی
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    private string GetSql(int? code = null)
    {
        return $@"SELECT 
   *,
   StandardName = 
       CASE 
           WHEN StandardCode = 1 THEN N'{Translate("استاندارد E13")}'
           WHEN StandardCode = 2 THEN N'{Translate("استاندارد E128")}'
           ELSE ''
       END,
   PaperTypeName = 
       CASE 
           WHEN PaperTypeCode = 0 THEN N'{Translate("A4 عمودی")}'
           WHEN PaperTypeCode = 1 THEN N'{Translate("A4 افقی")}'
           WHEN PaperTypeCode = 2 THEN N'{Translate("A5 عمودی")}'
           WHEN PaperTypeCode = 3 THEN N'{Translate("A5 افقی")}'
           WHEN PaperTypeCode = 4 THEN N'{Translate("لیبل")}'
           WHEN PaperTypeCode = 5 THEN N'{Translate("لیبل دو ستونی")}'
           WHEN PaperTypeCode = 6 THEN N'{Translate("لیبل سه ستونی")}'
       END
FROM BarcodeTemplateTbl
WHERE 1=1
{(code.HasValue ? $"AND Code={code}" : "")}";
    }

    private string Translate(string key)
    {
        return _translate.GetValue(key)?.Replace("'", "''");
    }
}
