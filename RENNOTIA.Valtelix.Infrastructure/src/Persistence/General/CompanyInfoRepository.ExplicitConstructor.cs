/*
 * Reads and updates company details in Gn_CompanyInfo. GetAsync can leave out the image columns
 * and can read from another database by prefixing the table with a bracket-quoted database name.
 * UpdateAsync writes the entity's values back through Dapper parameters.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class CompanyInfoRepository : GenericRepository, ICompanyInfoRepository
    {
        public CompanyInfoRepository(IConnectionContext connectionContext) : base(connectionContext)
        {
        }
        public async Task<CompanyInfoDto> GetAsync(bool loadPicThumb, string? databaseName = null)
        {
            // When loadPicThumb is false, PicThumb and Stamp are selected as NULL, so no image
            // data is read. A databaseName of "Archive" makes the source
            // "[Archive]..Gn_CompanyInfo". A NULL CompanyName comes back as '---'. Only the first
            // row returned is mapped.
            var sql = $"SELECT \r\n   OwnerName = Name,\r\n   Name = ISNULL(CompanyName,'---'),\r\n   Summary = Tozihat,\r\n   Email = EmailSherkat,\r\n   Tel = TelSherkat,\r\n   Address = AddressSherkat,\r\n   URL = URL,\r\n   PostalCode = PostalCode,\r\n   EconomicCode = CodeEghtesadi,\r\n   IsReal = IsHaghighi,\r\n   NationalCode = CodeMelli,\r\n   MobileNo = WebUserName,\r\n   PicThumb = {(loadPicThumb == true ? "LogoImage" : "NULL")},\r\n   Stamp = {(loadPicThumb == true ? "Stamp" : "NULL")}  \r\nFROM {(databaseName.IsNotEmpty() ? QuoteIdentifier(databaseName!) + ".." : "")}Gn_CompanyInfo\r\nWITH(nolock)";
            return await _connectionContext.QueryFirstOrDefaultAsync<CompanyInfoDto>(sql);
        }
        public async Task UpdateAsync(CompanyInfo entity)
        {
            // Name is overwritten only when @OwnerName is non-empty after ISNULL, so a null or ''
            // owner name keeps the stored Name. Every other listed column, including LogoImage and
            // Stamp, is always set from the entity.
            var sql = "UPDATE Gn_CompanyInfo \r\nSET Name = CASE WHEN LEN(ISNULL(@OwnerName,'')) > 0 THEN @OwnerName ELSE Name END,\r\n   CompanyName = @Name,\r\n   Tozihat = @Summary,\r\n   EmailSherkat = @Email,\r\n   TelSherkat = @Tel,\r\n   AddressSherkat = @Address,\r\n   URL = @URL,\r\n   PostalCode = @PostalCode,\r\n   IsHaghighi = @IsReal,\r\n   CodeEghtesadi = @EconomicCode,\r\n   CodeMelli = @NationalCode,\r\n   LogoImage = @PicThumb,\r\n   Stamp = @Stamp,\r\n   WebUserName = @MobileNo";
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }
        private static string QuoteIdentifier(string name)
        {
            // The name is wrapped in square brackets and each ']' is doubled, so "a]b" becomes
            // "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
