/*
 * Reads and updates the company-information record in Gn_CompanyInfo, using SQL aliases to map its
 * column names onto DTO property names. GetAsync can read from another database, quoted and
 * prefixed as [name]... It can also return NULL in place of the logo and stamp images. UpdateAsync
 * has no WHERE clause, so it writes every row of the table.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class CompanyInfoRepository(IConnectionContext connectionContext)
   : GenericRepository(connectionContext), ICompanyInfoRepository
{
   public async Task<CompanyInfoDto?> GetAsync(bool loadPicThumb, string? databaseName = null)
   {
      // Name falls back to '---' when CompanyName is null. WITH(nolock) reads without waiting on
      // locks, so uncommitted changes may be returned.
      var sql = 
$"""
SELECT 
   OwnerName = Name,
   Name = ISNULL(CompanyName,'---'),
   Summary = Tozihat,
   Email = EmailSherkat,
   Tel = TelSherkat,
   Address = AddressSherkat,
   URL = URL,
   PostalCode = PostalCode,
   EconomicCode = CodeEghtesadi,
   IsReal = IsHaghighi,
   NationalCode = CodeMelli,
   MobileNo = WebUserName,
   PicThumb = {(loadPicThumb ? "LogoImage" : "NULL")},
   Stamp = {(loadPicThumb ? "Stamp" : "NULL")}  
FROM {(databaseName.IsNotEmpty() ? QuoteDatabaseName(databaseName!) + ".." : "")}Gn_CompanyInfo
WITH(nolock)
""";

      return await _connectionContext.QueryFirstOrDefaultAsync<CompanyInfoDto>(sql);
   }

   /// <summary>
   /// Doubling ] keeps the name one bracketed identifier, e.g. my]db becomes [my]]db]. GetAsync
   /// calls this only for non-empty names.
   /// </summary>
   private static string QuoteDatabaseName(string name)
   {
      return "[" + name.Replace("]", "]]") + "]";
   }

   public async Task UpdateAsync(CompanyInfo entity)
   {
      // The owner name is kept when @OwnerName is null or empty, because LEN(ISNULL(...,'')) is
      // then 0; e.g. '' leaves Name unchanged. Every other column, the images included, is
      // overwritten with the values given.
      var sql = 
"""
UPDATE Gn_CompanyInfo 
SET Name = CASE WHEN LEN(ISNULL(@OwnerName,'')) > 0 THEN @OwnerName ELSE Name END,
   CompanyName = @Name,
   Tozihat = @Summary,
   EmailSherkat = @Email,
   TelSherkat = @Tel,
   AddressSherkat = @Address,
   URL = @URL,
   PostalCode = @PostalCode,
   IsHaghighi = @IsReal,
   CodeEghtesadi = @EconomicCode,
   CodeMelli = @NationalCode,
   LogoImage = @PicThumb,
   Stamp = @Stamp,
   WebUserName = @MobileNo
""";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }
}
