/*
 * Reads and writes branch rows in Gn_Shobeh through Dapper calls on the connection context
 * inherited from GenericRepository. InsertAsync computes the next code in SQL and passes it back
 * to the entity through an output parameter. Updates and deletes are keyed on that code.
 * GetCurrentAsync finds a user's default branch in a named database, bracket-quoting the name
 * before splicing it into the query.
 */
using System.ComponentModel.DataAnnotations;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class BranchRepository(IConnectionContext connectionContext)
   : GenericRepository(connectionContext), IBranchRepository
{
   public async Task InsertAsync(Branch entity)
   {
      // The new Code is MAX(Code)+1, or 1 on an empty table because ISNULL turns the null maximum
      // into 0. Code is an output parameter, so after the call entity.Code holds the number just
      // assigned.
      var sql = 
"""
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM GN_Shobeh)
INSERT INTO Gn_Shobeh(
   Code,
   Name,
   IsActive,
   CodeTafsil)
VALUES (
   @Code,
   @Name,
   @IsActive,
   @DetailAccountCode)
""";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
         .Output(entity, x => x.Code));
   }

   public async Task UpdateAsync(Branch entity)
   {
      var sql = 
"""
UPDATE Gn_Shobeh 
SET Name = @Name,
   IsActive = @IsActive,
   CodeTafsil = @DetailAccountCode
WHERE Code = @Code
""";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));   
   }

   public async Task DeleteAsync(long code)
   {
      var sql = $@"DELETE FROM Gn_Shobeh WHERE Code = {code}";

      await _connectionContext.ExecuteAsync(sql);   
   }

   public async Task<BranchDto?> GetCurrentAsync(int userCode, string databaseName)
   {
      databaseName = QuoteDatabaseName(databaseName);

      var sql =
$"""
SELECT TOP 1 
   Name = Sb.Name, 
   Code = Su.CodeShobeh 
FROM {databaseName}..Gn_ShobehUsers Su 
INNER JOIN {databaseName}..GN_Shobeh Sb ON Sb.Code = Su.CodeShobeh 
WHERE IsDefault = 1 
AND CodeUser = {userCode}
""";

      // TOP 1 with IsDefault = 1 yields one default branch for the user, and null comes back when
      // none is marked default.
      return await _connectionContext.QueryFirstOrDefaultAsync<BranchDto>(sql);
   }

   /// <summary>
   /// Doubling each closing bracket keeps the name one identifier, e.g. a]b becomes [a]]b]; a null
   /// or empty name is returned unchanged.
   /// </summary>
   private static string QuoteDatabaseName(string name)
   {
      return string.IsNullOrEmpty(name) ? name : "[" + name.Replace("]", "]]") + "]";
   }
}
