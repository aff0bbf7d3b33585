/*
 * Persists delivery zones in Zone, each with a list of Lat/Lng points in ZonePoint. InsertAsync
 * keeps a caller-supplied code or computes MAX + 1, then inserts the points under the final code.
 * UpdateAsync rewrites the zone fields, then replaces its points wholesale by deleting and
 * reinserting them. DeleteAsync removes the points before the zone. GetAsync loads the zone, then
 * attaches its points. GetItemsAsync lists only active zones, while GetAllAsync returns all of
 * them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale
{
    internal sealed class ZoneRepository : GenericRepository, IZoneRepository
    {
        public ZoneRepository(IConnectionContext connectionContext)
            : base(connectionContext)
        { }

        public async Task InsertAsync(Zone entity)
        {
            // A Code of zero or less is replaced by MAX(code) + 1; for example, if the highest
            // code is 12 the new code is 13, and an empty table gives 1.
            string sql = (entity.Code <= 0
                ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Zone ) "
                : "") + @"
INSERT INTO Zone(
   Code,
   Name,
   ShippingCost,
   CourierShare,
   CourierShareIsPercent,
   Summary,
   ParentCode,
   IsActive)
VALUES(
   @Code,
   @Name,
   @ShippingCost,
   @CourierShare,
   @CourierShareIsPercent,
   @Summary,
   @ParentCode,
   @IsActive)";

            // The final code is copied back to entity.Code before the points are inserted, because
            // each point row needs it.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                .Output(entity, x => x.Code));

            if (entity.Points != null)
            {
                foreach (var p in entity.Points)
                    await InsertPointAsync(entity.Code, p);
            }
        }

        public async Task UpdateAsync(Zone entity)
        {
            // ParentCode and CourierShareIsPercent are not in the SET list, so they keep the
            // values written at insert.
            string sql = @"UPDATE Zone SET 
   Name = @Name,
   Summary = @Summary,
   IsActive = @IsActive,
   ShippingCost = @ShippingCost,
   CourierShare = @CourierShare
WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

            // The points are replaced rather than merged. A null Points collection therefore
            // leaves the zone with no points at all.
            await DeletePointsAsync(entity.Code);
            if (entity.Points != null)
            {
                foreach (var p in entity.Points)
                    await InsertPointAsync(entity.Code, p);
            }
        }

        public async Task DeleteAsync(long code)
        {
            // Points are deleted first, so no ZonePoint row is left with a removed ZoneCode.
            await DeletePointsAsync(code);
            string sql = $"DELETE Zone WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<ZoneDto> GetAsync(long code)
        {
            // SELECT * relies on the Zone column names matching the ZoneDto property names.
            string sql = $"SELECT * FROM Zone WHERE Code = {code} ";

            var result = await _connectionContext.QueryFirstOrDefaultAsync<ZoneDto>(sql);
            result.Points = await GetPointsAsync(code);
            return result;
        }

        public async Task<ResultSet<ZoneHeaderDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = 0)
        {
            string sql = @"SELECT * FROM Zone ";

            return await base.GetAllAsync<ZoneHeaderDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null)
        {
            // Sort and filter strings come from the base helpers over Name and Code, and page 1 is
            // always requested.
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search, "Code", "Name");

            string sql = @"SELECT 
   Code,
   Name
FROM Zone 
WHERE IsActive = 1";

            return await base.GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
        }

        public async Task<decimal> GetShippingCostByZoneAsync(long code)
        {
            string sql = $@"SELECT ShippingCost FROM Zone WHERE Code = {code}";
            return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
        }

        #region Helper Methods
        private async Task InsertPointAsync(long zoneCode, ZonePoint entity)
        {
            // The zone code is embedded in the SQL, while Lat and Lng are bound from the point
            // entity.
            string sql = $@"INSERT INTO ZonePoint(
   ZoneCode,
   Lat,
   Lng)
VALUES(
   {zoneCode},
   @Lat,
   @Lng)";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        private async Task DeletePointsAsync(long zoneCode)
        {
            string sql = $"DELETE ZonePoint WHERE ZoneCode = {zoneCode}";
            await _connectionContext.ExecuteAsync(sql);
        }

        private async Task<IEnumerable<ZonePointDto>> GetPointsAsync(long zoneCode)
        {
            // Points are returned in whatever order the database yields, because no ORDER BY is
            // given.
            string sql = $"SELECT * FROM ZonePoint WHERE ZoneCode = {zoneCode}";
            return await _connectionContext.QueryAsync<ZonePointDto>(sql);
        }
        #endregion
    }
}
