using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Responses;
using System.Data.SqlClient;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

/// <summary>
/// Connection context for the ValtelixPlus_Log database, built from the ConnectionSections
/// configuration entry.
/// </summary>
public class LogDbContext(IConfiguration configuration) : IConnectionContext
{
    private readonly IConfiguration _configuration = configuration;
    private string _connectionString = null!;

    /// <summary>
    /// The connection string is rebuilt on every call, so a new connection never uses an unset
    /// field. The caller owns the returned connection and must dispose it.
    /// </summary>
    public SqlConnection Create()
    {
        SetConnectionString();
        return new SqlConnection(_connectionString);
    }

    public Task<int> ExecuteAsync(string sql, object? param = null, int? timeOut = null)
    {
        throw new NotImplementedException();
    }

    public Task<T> ExecuteScalarAsync<T>(string sql, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<T>> QueryAsync<T>(string sql, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TReturn>(string sql, Func<TFirst, TSecond, TReturn> map,
        string splitOn, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TReturn>(string sql,
        Func<TFirst, TSecond, TThird, TReturn> map, string splitOn, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<TReturn>>
        QueryAsync<TFirst, TSecond, TThird, TFourth, TReturn>(string sql,
            Func<TFirst, TSecond, TThird, TFourth, TReturn> map, string splitOn, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<TReturn>>
        QueryAsync<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(string sql,
            Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, string splitOn, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, TFifth, Sixth, TReturn>(string sql,
        Func<TFirst, TSecond, TThird, TFourth, TFifth, Sixth, TReturn> map, string splitOn, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<T> QueryFirstAsync<T>(string sql, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<T> QueryFirstOrDefaultAsync<T>(string sql, object? param = null)
    {
        throw new NotImplementedException();
    }

    public Task<ResultSet<T>> QueryMultipleAsync<T>(string sql, object? param = null)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Only the first ConnectionSections entry is read. The catalog is always ValtelixPlus_Log,
    /// whatever that entry names. If the section is missing, settings is null and indexing it
    /// throws; an empty list throws ArgumentOutOfRangeException.
    /// </summary>
    public void SetConnectionString()
    {
        var settings = _configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>();
        // The password is kept encoded in configuration and decoded before it goes into the
        // connection string.
        var password = settings![0].Password.DecodeStringDotNet();
        // MultipleActiveResultSets lets several open readers share one connection.
        _connectionString =
            $"Data Source={settings[0].Server};initial catalog=ValtelixPlus_Log;user id={settings[0].User};password={password};Application Name=سامانه ابری تحت وب قیاس;MultipleActiveResultSets=True";
    }
}
