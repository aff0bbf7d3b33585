/*
 * Stores commercial books in Hs_CommercialBook, each holding a date range, tracking number,
 * description, grouping and an Excel payload, and manages their IsUpdated confirmation flag.
 * ConfirmAsync sets the flag, RetConfirmAsync clears it, and a book with the flag set cannot be
 * deleted. Before a book is issued, GetUnConfirmedDocCountAsync rejects a period that overlaps an
 * existing book and then counts the documents in tblsanad that are still open for that period.
 * ConfirmedDocsAsync then marks every document in the range. GetSql builds the shared SELECT that
 * the single-row read and the list read extend.
 */
using Dapper;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class CommercialBookRepository(
   IConnectionContext connectionContext)
   : GenericRepository(connectionContext), ICommercialBookRepository
{
   public async Task InsertAsync(CommercialBookInfo entity)
   {
      string sql = @"INSERT INTO Hs_CommercialBook(
   FromDate,
   ToDate,
   TrackingNo,
   Description,
   GroupedBy,
   XlsData
   ) 
VALUES(
   @FromDate,
   @ToDate,
   @TrackingNo,
   @Description,
   @GroupedBy,
   @XlsData) Select SCOPE_IDENTITY()";
      // The identity returned by SCOPE_IDENTITY is written back into entity.Code.
      // The caller reads the new key from the entity, not from the return value.
      var param = new DynamicParameters(entity)
          .Output(entity, x => x.Code);

      entity.Code = await _connectionContext.ExecuteScalarAsync<int>(sql, param);
   }

   public async Task UpdateAsync(CommercialBookInfo entity)
   {
      string sql = @"UPDATE Hs_CommercialBook 
SET FromDate = @FromDate,
    ToDate = @ToDate,
    TrackingNo = @TrackingNo,
    Description = @Description
WHERE Code = @Code";
      // The entity itself is passed, so Dapper binds its properties by name; GroupedBy and XlsData
      // keep their stored values on update.
      await _connectionContext.ExecuteAsync(sql, entity);
   }

   public async Task ConfirmAsync(int code)
   {
      string sql = $@"Update Hs_CommercialBook Set IsUpdated=1
WHERE Code = {code} ";
      await _connectionContext.ExecuteAsync(sql);
   }
   public async Task RetConfirmAsync(int code)
   {
      string sql = $@"Update Hs_CommercialBook Set IsUpdated=0
WHERE Code = {code} ";
      await _connectionContext.ExecuteAsync(sql);
   }
   public async Task DeleteAsync(int code)
   {
      string sql = $@"Select Count(*) From Hs_CommercialBook 
WHERE IsUpdated=1 and Code = {code} ";
      // A confirmed book (IsUpdated=1) makes this throw ApplicationException before anything is
      // deleted.
      if (await _connectionContext.ExecuteScalarAsync<int>(sql) > 0)
         throw new ApplicationException("امکان حذف دفتر الکترونیکی تائید شده وجود ندارد");

      sql = $@"DELETE Hs_CommercialBook 
WHERE Code = {code} ";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<CommercialBookDto> GetAsync(int code)
   {
      string sql = GetSql(code, true);
      return await _connectionContext.QueryFirstOrDefaultAsync<CommercialBookDto>(sql);
   }

   public async Task<ResultSet<CommercialBookDto>> GetAllAsync(
      string fromDate, string toDate,
      int? state, string filter = null, string sort = null, int pageNo = -1)
   {
      // GetSql ends its WHERE in "1=1", which lets each optional filter below be appended with "
      // and".
      string sql = GetSql(getBlob: false);
      // fromDate bounds the book's start and toDate bounds its end, so a listed book must lie
      // wholly inside the given range.
      if (fromDate.IsValidDate())
         sql += $" and {fromDate.NullIf("null")} <= FromDate";
      if (toDate.IsValidDate())
         sql += $" and {toDate.NullIf("null")} >= ToDate ";
      // state 1 lists confirmed books, 0 lists unconfirmed ones, and any other value or null
      // applies no flag filter; IsNull counts a NULL flag as 0.
      if (state == 1)
         sql += " and IsNull(IsUpdated,0) = 1";
      else if (state == 0)
         sql += " and IsNull(IsUpdated,0) = 0";

      return await GetAllAsync<CommercialBookDto>(sql, filter, pageNo, sort);
   }

   public async Task<int> GetUnConfirmedDocCountAsync(int fiscalYear, string fromDate, string toDate, bool isMarja)
   {
      // An existing book conflicts when either requested endpoint falls inside its range. An empty
      // date becomes NULL, so that endpoint never matches. A requested range that wholly contains
      // an existing book has neither endpoint inside it, so it passes this check.
      string sql = $@" Select Count(*) From ({GetSql(getBlob: false)})T  Where (@FromDate between FromDate and ToDate or @ToDate between FromDate and ToDate )";
      if (await _connectionContext.ExecuteScalarAsync<int>(sql, new { FromDate = fromDate.IsNotEmpty() ? fromDate : null, ToDate = toDate.IsNotEmpty() ? toDate : null }) > 0)
         throw new ApplicationException("در این بازه دفتر الکترونیکی صادر شده است");

      // With isMarja, the open documents are those without a CodeSanadMarja. Otherwise they are
      // those whose Gatee is 0 or NULL. Both counts are limited to the fiscal year in salmali.
      if (isMarja)
      {
         sql = $@"Select Count(*) From tblsanad
where CodeSanadMarja is null and doc_date between @FromDate and @ToDate and salmali={fiscalYear}";
         return await _connectionContext.ExecuteScalarAsync<int>(sql, new { FromDate = fromDate, ToDate = toDate });
      }
      else
      {
         sql = $@"Select Count(*) From tblsanad
where IsNull(Gatee,0)=0 and doc_date between @FromDate and @ToDate and salmali={fiscalYear}";
         return await _connectionContext.ExecuteScalarAsync<int>(sql, new { FromDate = fromDate, ToDate = toDate });
      }
   }
   public async Task<bool> ConfirmedDocsAsync(int fiscalYear, string fromDate, string toDate)
   {
      string sql = $@"Update tblsanad Set gatee=1 
Where doc_date between @FromDate and @ToDate and salmali={fiscalYear}";
      await _connectionContext.ExecuteAsync(sql, new { FromDate = fromDate, ToDate = toDate });
      // Always returns true; a failed update surfaces as an exception instead.
      return true;
   }

   /// <param name="getBlob">In order to reduce network data traffic we should set it to true if we need this column</param>
   private string GetSql(long? code = null, bool getBlob = false)
   {
      // A code restricts the query to that one row, otherwise "1=1" stands in as the condition.
      // GetAsync is the only caller here that asks for XlsData.
      return @$"SELECT Code,
       FromDate,
       ToDate,
       TrackingNo,
       Description,
       GroupedBy,
       IsUpdated
       {(getBlob ? ",XlsData" : "")}
FROM Hs_CommercialBook G 
WHERE  
{(code.HasValue ? $" Code={code}" : " 1=1 ")}";
   }
}
