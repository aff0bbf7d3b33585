/*
 * Stores and reads label print templates in BarcodeTemplateTbl through Dapper calls on the
 * connection context inherited from GenericRepository. Inserts pick the next code in SQL and write
 * it back to the entity. Updates and deletes match rows on Code. Single reads build a select that
 * adds translated display names for the standard and paper type codes. List reads hand filtering,
 * sorting and paging to the base class.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse
{
    internal sealed partial class ProductLabelPrintTemplateRepository : GenericRepository,
        IProductLabelPrintTemplateRepository
    {
        /// <summary>
        /// Used only by GetSql, to translate the display names that are written into the SQL text.
        /// </summary>
        private ITranslate _translate;

        public ProductLabelPrintTemplateRepository(IConnectionContext connectionContext, ITranslate translate) :
            base(connectionContext)
        {
            _translate = translate;
        }

        public async Task InsertAsync(ProductLabelPrintTemplate entity)
        {
            #region sql statement

            // The new code is one more than the current maximum, or 1 when the table is empty; for
            // example, a maximum of 7 gives 8.
            const string sqlQuery = @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM BarcodeTemplateTbl)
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

            #endregion

            // The output binding copies the @Code value that the SQL computed back into
            // entity.Code once the statement has run, so the caller can see the new key.
            await _connectionContext.ExecuteAsync(sqlQuery, new DynamicParameters(entity)
                .Output(entity, x => x.Code));
        }

        public async Task UpdateAsync(ProductLabelPrintTemplate entity)
        {
            #region sql statement

            const string sqlQuery = @"UPDATE BarcodeTemplateTbl SET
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

            #endregion

            // Every column except Code is overwritten from the entity; if no row has the given
            // Code, nothing changes and this method raises nothing.
            await _connectionContext.ExecuteAsync(sqlQuery, new DynamicParameters(entity));
        }

        public async Task DeleteAsync(int code)
        {
            #region sql statement

            const string sqlQuery = @"DELETE FROM BarcodeTemplateTbl WHERE Code = @Code";

            #endregion

            await _connectionContext.ExecuteAsync(sqlQuery, new { Code = code });
        }

        public async Task<ProductLabelPrintTemplateDto> GetAsync(int code)
        {
            string sqlQuery = GetSql(code);
            // Returns null when no row matches, because QueryFirstOrDefault falls back to the
            // default of a reference type.
            return await _connectionContext.QueryFirstOrDefaultAsync<ProductLabelPrintTemplateDto>(sqlQuery,
                new { Code = code });
        }

        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null,
            string selectedCode = null, int? pageNo = default)
        {
            var sortCombo = GetSortCombo(selectedCode, "Name", "Code");
            var filterCombo = GetFilterCombo(search, "Code", "Name");

            #region Sql Statement

            const string sqlStatement = @"SELECT Code,Name FROM BarcodeTemplateTbl   ";

            #endregion

            // When no page number is passed, page 1 is requested.
            return await GetAllAsync<CodeNameModel>(sqlStatement, filterCombo,
                pageNo ?? 1, sortCombo);
        }

        private string GetSql(int? code = null)
        {
            #region Sql Statement

            // Translated text is placed straight into N'...' literals. StandardName is an empty
            // string for standard codes other than 1 and 2, and PaperTypeName is NULL for paper
            // codes outside 0–6 because that CASE has no ELSE. WHERE 1=1 lets the Code filter be
            // appended only when a code is given; with null, every row is returned.
            var sqlStatement = @$"SELECT 
   *,
   StandardName = 
       CASE 
           WHEN StandardCode = 1 THEN N'{Escape(_translate.GetValue("استاندارد E13"))}'
           WHEN StandardCode = 2 THEN N'{Escape(_translate.GetValue("استاندارد E128"))}'
           ELSE ''
       END,
   PaperTypeName = 
       CASE 
           WHEN PaperTypeCode = 0 THEN N'{Escape(_translate.GetValue("A4 عمودی"))}'
           WHEN PaperTypeCode = 1 THEN N'{Escape(_translate.GetValue("A4 افقی"))}'
           WHEN PaperTypeCode = 2 THEN N'{Escape(_translate.GetValue("A5 عمودی"))}'
           WHEN PaperTypeCode = 3 THEN N'{Escape(_translate.GetValue("A5 افقی"))}'
           WHEN PaperTypeCode = 4 THEN N'{Escape(_translate.GetValue("لیبل"))}'
           WHEN PaperTypeCode = 5 THEN N'{Escape(_translate.GetValue("لیبل دو ستونی"))}'
           WHEN PaperTypeCode = 6 THEN N'{Escape(_translate.GetValue("لیبل سه ستونی"))}'
       END
FROM BarcodeTemplateTbl
WHERE 1=1
{(code != null ? "AND Code=@Code" : "")}";

            #endregion

            return sqlStatement;
        }

        private static string Escape(string value)
        {
            // Doubles each single quote so the translated text stays inside its SQL literal. A
            // null translation stays null and is inserted as empty text.
            return value?.Replace("'", "''");
        }
    }
}
