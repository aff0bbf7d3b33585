/*
 * Maps TreatyRow entities to the TreatyRow table and stores the insurance detail-account code in
 * TafsilCode. Reads join the detail-account and account-group tables for names, and GetAsync,
 * GetAllAsync and GetItemsAsync all build on fixed SELECT text.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class TreatyRowRepository : GenericRepository, ITreatyRowRepository
{
	public TreatyRowRepository(IConnectionContext connectionContext)
		: base(connectionContext)
	{
	}

	public async Task InsertAsync(TreatyRow entity)
	{
		// The statement never assigns @Code, so the caller must supply Code; the output mapping
		// does not generate one.
		string sql = @"INSERT INTO TreatyRow 
           (Code
           ,Name
           ,TafsilCode) 
     VALUES 
           (@Code
           ,@Name
           ,@InsuranceDetailAccountCode)";
		var parameters = new DynamicParameters(entity);
		parameters.Output(entity, x => x.Code);
		await _connectionContext.ExecuteAsync(sql, parameters);
	}

	public async Task UpdateAsync(TreatyRow entity)
	{
		// Only Name and the insurance account change; Code selects the row.
		var sql = @"UPDATE TreatyRow 
   SET Name = @Name
      ,TafsilCode = @InsuranceDetailAccountCode
 WHERE Code = @Code";
		await _connectionContext.ExecuteAsync(sql, entity);
	}

	public async Task DeleteAsync(long code)
	{
		string sql = $"DELETE TreatyRow WHERE Code = {code}";
		await _connectionContext.ExecuteAsync(sql);
	}

	public async Task<TreatyRowDto?> GetAsync(long code)
	{
		string sql = @$"{GetSql()}
AND T.Code = {code}";
		return await _connectionContext.QueryFirstOrDefaultAsync<TreatyRowDto>(sql);
	}

	public async Task<ResultSet<TreatyRowDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
	{
		var sql = GetSql();
		return await GetAllAsync<TreatyRowDto>(sql, filter, pageNo, sort);
	}

	public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
	{
		// Returns just Code and Name; base helpers turn search and selectedCode into the filter
		// and sort text.
		var sortexpression = GetSortCombo(selectedCode, "Name", "Code");
		var whereCluase = GetFilterCombo(search, "Code", "Name");
		var sql = @$"SELECT Code,Name FROM TreatyRow";
		return await GetAllAsync<CodeNameModel>(sql, whereCluase, 1, sortexpression);
	}

	private string GetSql()
	{
		// The query ends with WHERE 1=1 so GetAsync can append an AND T.Code condition. The LEFT
		// JOINs keep rows that have no matching account, leaving the account fields null.
		return @"SELECT T.Code
      ,T.Name
      ,InsuranceDetailAccountCode = TafsilCode
      ,InsuranceDetailAccountName = Tf.Name
      ,InsuranceDetailAccountId = Tf.Id
      ,InsuranceDetailAccountGroupCode = Tf.CodeMoain
      ,InsuranceDetailAccountGroupName = Mo.Name
  FROM TreatyRow T
  LEFT JOIN Tbltafzili Tf ON Tf.Code = T.TafsilCode
  LEFT JOIN Tblmoain Mo ON Mo.Code = Tf.CodeMoain
 WHERE 1=1";
	}
}
