/*
 * Stores and reads Sh1 header rows and their Sh2 item rows in the ext database. It also turns the
 * Sh2 rows for a lock serial into technical codes, named details and menu entries. Insert and
 * update both write the header, then delete item rows whose A equals the decoded header Id, then
 * insert the entity's items one by one. Reads go the other way: GetDetailsAsync calls
 * GetTechnicalCodesAsync, which keeps only rows whose Z matches the encoded concatenation of
 * decoded A to F, then looks up Gn_Sys2 names for the codes that survive.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;
using RENNOTIA.Valtelix.Application.Models;
using System.Data;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Extended
{
    internal sealed class LockRepository(IConnectionContext connectionContext)
        : GenericRepository(connectionContext), ILockRepository
    {
        public async Task InsertAsync(Sh1 entity)
        {
            const string sql = @"INSERT INTO ValtelixPlusExtDbApp..Sh1(Id,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,Z) 
VALUES(@Id,@A,@B,@C,@D,@E,@F,@G,@H,@I,@J,@K,@L,@M,@N,@O,@Z)";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

            // Clearing the items before re-inserting keeps a repeated save from duplicating them.
            await DeleteItemAsync(entity.Id);
            await InsertItemAsync(entity.Items);
        }

        public async Task UpdateAsync(Sh1 entity)
        {
            const string sql = @"UPDATE ValtelixPlusExtDbApp..Sh1 
SET A = @A,
   B = @B, 
   C = @C,
   D = @D, 
   E = @E, 
   F = @F, 
   G = @G, 
   H = @H, 
   I = @I, 
   J = @J, 
   K = @K, 
   L = @L, 
   M = @M, 
   N = @N, 
   O = @O, 
   Z = @Z 
WHERE Id = @Id";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

            await DeleteItemAsync(entity.Id);
            await InsertItemAsync(entity.Items);
        }

        public async Task<Sh1Dto> GetHeaderAsync(string id)
        {
            const string sql = @"SELECT * FROM ValtelixPlusExtDbApp..sh1 WHERE Id = @Id";

            // The null-forgiving fallback returns null for an unknown id without a nullable type,
            // so callers must test the result.
            return await _connectionContext.QueryFirstOrDefaultAsync<Sh1Dto>(sql, new { Id = id }) ?? null!;
        }

        public async Task<IEnumerable<TechnicalCodeDto>> GetTechnicalCodesAsync(string lockSerial)
        {
            var result = new List<TechnicalCodeDto>();

            string sql = @"SELECT * FROM ValtelixPlusExtDbApp..sh2 WHERE A = @LockSerial";

            // The serial is encoded before it is compared with column A, and each field is decoded
            // back; a row whose Z differs from the encoded concatenation of decoded A to F is
            // skipped silently rather than raising an error. B becomes the code and C the
            // quantity.
            foreach (var item in await _connectionContext.QueryAsync<Sh2Dto>(sql, new { LockSerial = lockSerial.CodeStringDotNet() }))
            {
                string a = item.A.DecodeStringDotNet();
                string b = item.B.DecodeStringDotNet();
                string c = item.C.DecodeStringDotNet();
                string d = item.D.DecodeStringDotNet();
                string e = item.E.DecodeStringDotNet();
                string f = item.F.DecodeStringDotNet();

                if ((a + b + c + d + e + f).CodeStringDotNet() == item.Z)
                {
                    result.Add(new TechnicalCodeDto { Code = b.ToInt(), Qty = c.ToDecimal() });
                }
            }

            return result;
        }

        public async Task<IEnumerable<LockDetailDto>?> GetDetailsAsync(string lockSerial)
        {
            var result = new List<LockDetailDto>();

            IEnumerable<TechnicalCodeDto> technicalCodes = await GetTechnicalCodesAsync(lockSerial);
            // Returns null rather than an empty list, both for an unknown serial and for one whose
            // rows all fail the Z check; this also keeps GetLockDetailNameAsync's IN list
            // non-empty.
            if (technicalCodes.Any().Not())
            {
                return null;
            }

            IEnumerable<CodeNameModel> names = await GetLockDetailNameAsync(technicalCodes.Select(x => x.Code));

            foreach (var item in technicalCodes)
            {
                // Codes with no matching Gn_Sys2 row are left out of the result; Code is text in
                // the name list and is compared after ToInt.
                CodeNameModel? name = names.FirstOrDefault(x => x.Code.ToInt() == item.Code);
                if (name != null)
                {
                    result.Add(new LockDetailDto { TechnicalCode = item.Code, Name = name.Name, Qty = item.Qty });
                }
            }

            return result;
        }

        public async Task<IEnumerable<LockMenuIdDto>> GetMenuIdByTechnicalCodeAsync(IEnumerable<int> technicalCodes, string systemType = "ValtelixLite")
        {
            // The codes are joined with commas into the IN list, so callers must pass at least
            // one, since IN () is not valid T-SQL; the system type is encoded before it is
            // compared with the T columns.
            string sql = $@"SELECT 
   TechnicalCode = Gr.G,
   SystemName = Sy.A,
   HeaderName = Gr.A,
   MenuId = M.EA,
   MenuName = M.FA
FROM [ValtelixPlusExtDbApp]..Gn_Sys4 S4 
INNER JOIN [ValtelixPlusExtDbApp]..Gn_Sys5 S55 ON S55.G = S4.AG 
   AND S4.G = S55.C 
   AND S55.T = @SystemType 
INNER JOIN [ValtelixPlusExtDbApp]..Gn_Sys2 S2 ON S2.c = S55.G 
   AND S2.T = @SystemType 
INNER JOIN [ValtelixPlusExtDbApp]..Gn_Sys1 S1 ON S1.c = S2.M 
INNER JOIN [ValtelixPlusExtDbApp]..Gn_Task_M M ON M.EA = S4.EA 
   AND M.T = @SystemType 
INNER JOIN [ValtelixPlusExtDbApp]..Gn_Sys5 Gr ON Gr.C = M.Code_S5 
INNER JOIN [ValtelixPlusExtDbApp]..Gn_Sys2 Sy ON Sy.c = Gr.G 
WHERE Ag IN ({technicalCodes.Join(",")})
   AND  S1.C IN(300,400)
ORDER BY S1.D, S2.k, S4.D";

            return await _connectionContext.QueryAsync<LockMenuIdDto>(sql, new { SystemType = systemType.CodeStringDotNet() });
        }

        public async Task<bool> IsEntityExistsAsync(string id)
        {
            string sql = @"SELECT COUNT(*) FROM ValtelixPlusExtDbApp..SH1 WHERE Id = @Id";

            return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Id = id }) > 0;
        }

        #region Private Methdos

        private async Task<IEnumerable<CodeNameModel>> GetLockDetailNameAsync(IEnumerable<int> technicalCodes)
        {
            // Returned names are decoded and have their Arabic letters converted to Persian before
            // they reach GetDetailsAsync.
            string sql = "SELECT Code = c, Name = A FROM ValtelixPlusExtDbApp..Gn_Sys2 WHERE c IN (" + technicalCodes.Join(",") + ")";

            IEnumerable<CodeNameModel> result = await _connectionContext.QueryAsync<CodeNameModel>(sql);

            foreach (var item in result)
            {
                item.Name = item.Name.DecodeStringDotNet().ConvertArabicToPersian();
            }

            return result;
        }

        private async Task InsertItemAsync(IEnumerable<Sh2> entities)
        {
            foreach (var entity in entities)
            {
                // @Id is reassigned in the batch to the highest Id plus one, e.g. 41 when the
                // highest is 40, or 1 when the table is empty.
                const string sql = @"SET @Id = (SELECT ISNULL(Max(Id),0)+1 FROM ValtelixPlusExtDbApp..Sh2)
INSERT INTO ValtelixPlusExtDbApp..Sh2(
   Id,
   A,
   B,
   C,
   D,
   E,
   F,
   Z)
VALUES(
   @Id,
   @A,
   @B,
   @C,
   @D,
   @E,
   @F,
   @Z)";

                await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
            }
        }

        private async Task DeleteItemAsync(string sh1Id)
        {
            string sql = @"DELETE ValtelixPlusExtDbApp..Sh2 WHERE A = @A";

            // Removes every item row whose A equals the decoded header id.
            await _connectionContext.ExecuteAsync(sql, new { A = sh1Id.DecodeStringDotNet() });
        }

        #endregion

    }
}
