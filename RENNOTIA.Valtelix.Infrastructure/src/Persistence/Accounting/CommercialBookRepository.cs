/*
 * Stores and reads electronic commercial ledger rows in Hs_CommercialBook, and checks or locks the
 * accounting vouchers in tblsanad for a date range. All reads build on GetSql, whose WHERE clause
 * ends with either a code match or "1=1", so callers can append conditions that start with "and".
 * ConfirmAsync sets IsUpdated to 1, which blocks DeleteAsync until RetConfirmAsync sets it back to
 * 0. GetUnConfirmedDocCountAsync throws when an existing ledger overlaps the requested range and
 * otherwise counts pending vouchers; ConfirmedDocsAsync locks the vouchers in a range.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class CommercialBookRepository : GenericRepository, ICommercialBookRepository
{
   public CommercialBookRepository(IConnectionContext connectionContext)
      : base(connectionContext)
   { }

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
      // The identity from SCOPE_IDENTITY is assigned to entity.Code, so the caller reads the new
      // key from the entity. GroupedBy and XlsData are written only here.
      entity.Code = await _connectionContext.ExecuteScalarAsync<int>(sql, new DynamicParameters(entity)
         .Output(entity, x => x.Code));
   }

   public async Task UpdateAsync(CommercialBookInfo entity)
   {
      // GroupedBy, XlsData and IsUpdated are left unchanged by an update.
      string sql = @"UPDATE Hs_CommercialBook 
SET FromDate = @FromDate,
    ToDate = @ToDate,
    TrackingNo = @TrackingNo,
    Description = @Description
WHERE Code = @Code";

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
      var sql = $@"Select Count(*) From Hs_CommercialBook 
WHERE IsUpdated=1 and Code = {code} ";

      // The confirmation check runs before the delete, so a confirmed ledger throws and stays in
      // the table.
      if(await _connectionContext.ExecuteScalarAsync<int>(sql) > 0)
         throw new ApplicationException("امکان حذف دفتر الکترونیکی تائید شده وجود ندارد");
      
      sql = $@"DELETE Hs_CommercialBook 
WHERE Code = {code} ";

      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<CommercialBookDto> GetAsync(int code)
   {
      // getBlob is true here, so only the single-row read fetches the XlsData column.
      var sql = GetSql(code, true);

      return await _connectionContext.QueryFirstOrDefaultAsync<CommercialBookDto>(sql);
   }

   public async Task<ResultSet<CommercialBookDto>> GetAllAsync(string fromDate, string toDate, 
      int? state, string filter = null, string sort = null, int pageNo = -1)
   {
      // GetSql with no code ends in "1=1", so each filter below can start with "and".
      var sql = GetSql();
      if (fromDate.IsValidDate())
         sql += $" and {fromDate.NullIf("null")} <= FromDate";
      if (toDate.IsValidDate())
         sql += $" and {toDate.NullIf("null")} >= ToDate ";
      // A state other than 0 or 1, including null, adds no condition and returns both confirmed
      // and unconfirmed ledgers.
      if(state == 1)
         sql += " and IsNull(IsUpdated,0) = 1";
      else if (state == 0)
         sql += " and IsNull(IsUpdated,0) = 0";

      return await GetAllAsync<CommercialBookDto>(sql, filter, pageNo, sort);
   }

   public async Task<int> GetUnConfirmedDocCountAsync(int fiscalYear, string fromDate, string toDate, bool isMarja)
   {
      // Counts existing ledgers whose range contains either the requested start or end date.
      var sql = $" Select Count(*) From ({GetSql()})T " +
                " Where (@FromDate between FromDate and ToDate or" +
                " @ToDate between FromDate and ToDate )";
      // An empty date is sent as null. The BETWEEN test is then unknown, so that endpoint never
      // matches.
      var rangeParameters = new
      {
         FromDate = string.IsNullOrEmpty(fromDate) ? null : fromDate,
         ToDate = string.IsNullOrEmpty(toDate) ? null : toDate
      };
      if(await _connectionContext.ExecuteScalarAsync<int>(sql, rangeParameters) > 0)
         throw new ApplicationException("در این بازه دفتر الکترونیکی صادر شده است");
      
      // With isMarja, the count is the fiscal year's vouchers in the range with no CodeSanadMarja;
      // otherwise it is those whose Gatee is null or 0.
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
      // Sets gatee to 1 on every voucher of the fiscal year in the range, whatever its current
      // value. The method returns true without reading the affected row count.
      var sql = $@"Update tblsanad Set gatee=1 
Where doc_date between @FromDate and @ToDate and salmali={fiscalYear}";

      await _connectionContext.ExecuteAsync(sql, new { FromDate = fromDate, ToDate = toDate });
      return true;
   }

   /// <summary>
   /// XlsData is selected only when getBlob is true; a code turns the WHERE clause into a
   /// single-row match.
   /// </summary>
   private string GetSql(long? code = null, bool getBlob = false)
      => $@"SELECT Code,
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
