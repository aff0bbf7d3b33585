/*
 * Opens a per-request SQL Server connection through a unit of work that is created when first
 * needed, and runs Dapper queries, stored procedures and commands on that unit's connection and
 * transaction. The connection string comes from the "ConnectionSections" configuration entry
 * picked by the login's server index. The database is an explicit name, a per-serial cloud name,
 * the configured database, or master, tried in that order. The typed insert, update and delete
 * wrappers first read the row as it was, using a SELECT built by reflection from T's attributes.
 * They then run the caller's statement and write audit rows to Gn_LogSystem on a separate
 * connection built from the login info. The unit of work is kept both in a field and in
 * HttpContext.Items under "_unitOfWork", and GetUnitOfWork returns the Items entry when one
 * exists.
 */
using AutoMapper;
using Dapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.FeatureManagement;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Attributes;
using RENNOTIA.Valtelix.Infrastructure.Dto;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

/// <summary>
/// Create or GetUnitOfWork must run before any query method, because Connection and Transaction
/// read through _unitOfWork.
/// </summary>
internal class UnitOfWorkContext : IUnitOfWorkContext, IConnectionContext
{
    /// <summary>
    /// Evaluated on each access, so after Create replaces the unit of work, later queries use the
    /// new connection without further changes.
    /// </summary>
    IDbConnection Connection => _unitOfWork.GetConnection();

    IDbTransaction Transaction => _unitOfWork.GetTransaction();

    private readonly ITokenHelper _tokenHelper;
    private readonly IConfiguration _configuration;
    /// <summary>
    /// Position in the ConnectionSections list, taken from the login token; it is 0 when there is
    /// no login info or connection section.
    /// </summary>
    private readonly int _serverIndex;
    private readonly IOptions<ConfigModel> _config;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IMapper _mapper;
    private readonly IMediator _mediator;
    private readonly IWebSessionWriteContext _webSessionWriteContext;
    private string? _connectionString;
    /// <summary>
    /// Catalog of the connection opened by the last Create, as reported by the connection itself.
    /// </summary>
    private string _databaseName;
    private readonly IFeatureManager _featureManager;
    /// <summary>
    /// The single live unit of work for this instance; Create replaces it only when a different
    /// database is requested.
    /// </summary>
    private UnitOfWork _unitOfWork;

    public UnitOfWorkContext(ITokenHelper tokenHelper, IConfiguration configuration, IOptions<ConfigModel> config, ITranslate translate, IHttpContextAccessor httpContextAccessor, IMapper mapper, IMediator mediator, IFeatureManager featureManager, IWebSessionWriteContext webSessionWriteContext)
    {
        _featureManager = featureManager;
        _webSessionWriteContext = webSessionWriteContext;
        _tokenHelper = tokenHelper;
        _configuration = configuration;
        // This must be set before SetConnectionString runs below, because that method indexes the
        // configuration list with it.
        _serverIndex = tokenHelper.LoginInfo?.ConnectionSection?.ServerIndex ?? 0;
        _config = config;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _mapper = mapper;
        _mediator = mediator;
        // Builds the default connection string now, so a first Create with no database name
        // already has one to use.
        SetConnectionString();
    }

    /// <summary>
    /// Returns the existing unit unless a non-empty database name is given that differs from the
    /// open connection's catalog. Example: with a unit open on "G7", Create("G7") or Create()
    /// returns it unchanged, and isTransaction is then ignored. Create("master") saves and disposes
    /// the old unit, then opens a new one.
    /// </summary>
    public IUnitOfWork Create(string databaseName = "", bool isTransaction = true)
    {
        if (_unitOfWork != null)
        {
            // A null connection on the old unit counts as a different database, so the unit is
            // replaced.
            if (databaseName.IsNotEmpty() && _unitOfWork.GetConnection()?.Database != databaseName)
            {
                // The old unit is saved, then disposed, then removed from the request items, in
                // that order, before the replacement is built.
                _unitOfWork.SaveChanges();
                _unitOfWork.Dispose();
                _httpContextAccessor.HttpContext.Items.Remove("_unitOfWork");
            }
            else
            {
                return _unitOfWork;
            }
        }
        if (databaseName.IsNotEmpty())
        {
            // This overwrites _connectionString, so later calls to Create with an empty name reuse
            // this database rather than the default one.
            SetConnectionString(databaseName);
        }
        var conn = DbConnectionFactory.Create(_connectionString);
        _unitOfWork = new UnitOfWork(conn, this, _tokenHelper, _translate, isTransaction, _mapper, _mediator, _featureManager, _webSessionWriteContext);
        _databaseName = conn.Database;
        // Publishing the unit in the request items lets GetUnitOfWork, and anything else that
        // reads "_unitOfWork", find the same instance.
        if (_httpContextAccessor?.HttpContext != null) _httpContextAccessor.HttpContext.Items["_unitOfWork"] = _unitOfWork;
        return _unitOfWork;
    }

    /// <summary>
    /// With no unit yet, this calls Create with its defaults (default database, transactional).
    /// When a unit exists and the request items hold one, the items entry is returned, which can
    /// differ from the field if other code replaced it. Otherwise the field is returned.
    /// </summary>
    public IUnitOfWork GetUnitOfWork()
    {
        if (_unitOfWork == null)
        {
            Create();
            if (_httpContextAccessor != null && _httpContextAccessor.HttpContext != null)
                _httpContextAccessor.HttpContext.Items["_unitOfWork"] = _unitOfWork;
        }
        else if (_httpContextAccessor != null && _httpContextAccessor.HttpContext != null && _httpContextAccessor.HttpContext.Items.ContainsKey("_unitOfWork"))
        {
            return _httpContextAccessor.HttpContext.Items["_unitOfWork"] as IUnitOfWork;
        }
        return _unitOfWork;
    }

    public string GetDatabaseName()
    {
        return _databaseName;
    }

    public IDbConnection GetConnection()
    {
        return Connection;
    }

    /// <summary>
    /// Re-reads the configuration on every call. Example: a cloud deployment with login LockSerial
    /// 42 gets catalog "G42". Without login info, or when not in the cloud, the configured Database
    /// is used. If that is also empty, the catalog is "master".
    /// </summary>
    public void SetConnectionString(string? databaseName = "")
    {
        // The configured list must have an entry at _serverIndex, or indexing it throws.
        var connectionSections = _configuration.GetSection("ConnectionSections")
            .Get<List<ConnectionSectionModel>>()[_serverIndex];
        var password = connectionSections.Password.DecodeStringDotNet();
        if (databaseName.IsEmpty())
        {
            databaseName = _tokenHelper.LoginInfo != null && _config.Value.IsCloud
                ? "G" + _tokenHelper.LoginInfo.LockSerial
                : connectionSections.Database;
        }
        if (databaseName.IsEmpty())
        {
            databaseName = "master";
        }
        // MultipleActiveResultSets lets several readers stay open on one connection, for example a
        // GridReader from QueryMultipleDataAsync alongside other queries.
        _connectionString = $"Data Source={connectionSections.Server};initial catalog={databaseName};user id={connectionSections.User};password={password};Application Name=سامانه ابری تحت وب قیاس1;MultipleActiveResultSets=True;Max Pool Size=32767;trustServerCertificate=true;";
    }

    #region Query

    /// <summary>
    /// Every method here passes Transaction, so each command joins the unit's open transaction.
    /// SqlClient rejects a command on a connection with a pending transaction unless that
    /// transaction is set on it.
    /// </summary>
    public async Task<IEnumerable<T>> QueryAsync<T>(string sql, object? param = null)
    {
        return await Connection.QueryAsync<T>(sql, param, transaction: Transaction);
    }

    /// <summary>
    /// A null dictionary means the procedure is called with no parameters. A DataTable value is
    /// sent as a table-valued parameter, and any other value is added as it is.
    /// </summary>
    public async Task<IEnumerable<T>> QuerySpAsync<T>(string spName, Dictionary<string, object>? parameters = null)
    {
        var dynamicParameters = new DynamicParameters();
        if (parameters != null)
        {
            foreach (var parameter in parameters)
            {
                if (parameter.Value is DataTable table)
                    dynamicParameters.Add(parameter.Key, table.AsTableValuedParameter());
                else
                    dynamicParameters.Add(parameter.Key, parameter.Value);
            }
        }
        return await Connection.QueryAsync<T>(spName, dynamicParameters, transaction: Transaction
            , commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Builds parameters the same way as QuerySpAsync and returns the affected-row count that the
    /// server reports for the procedure.
    /// </summary>
    public async Task<int> ExecuteSpAsync(string spName, Dictionary<string, object>? parameters = null)
    {
        var dynamicParameters = new DynamicParameters();
        if (parameters != null)
        {
            foreach (var parameter in parameters)
            {
                if (parameter.Value is DataTable table)
                    dynamicParameters.Add(parameter.Key, table.AsTableValuedParameter());
                else
                    dynamicParameters.Add(parameter.Key, parameter.Value);
            }
        }
        return await Connection.ExecuteAsync(spName, dynamicParameters, transaction: Transaction
            , commandType: CommandType.StoredProcedure);
    }


    /// <summary>
    /// splitOn names the column where each next type begins, for example "Id" for two types.
    /// buffered: true reads every row into memory before returning.
    /// </summary>
    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TReturn>(string sql, Func<TFirst, TSecond, TReturn> map, string splitOn, object? param = null)
    {
        return await Connection.QueryAsync(sql,
            map: map,
            param: param,
            splitOn: splitOn,
            transaction: Transaction,
            buffered: true
            );
    }

    /// <summary>
    /// Same as the two-type overload with three types; splitOn then lists two boundary columns
    /// separated by commas.
    /// </summary>
    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TReturn>(string sql, Func<TFirst, TSecond, TThird, TReturn> map, string splitOn, object? param = null)
    {
        return await Connection.QueryAsync(sql,
            map: map,
            param: param,
            splitOn: splitOn,
            transaction: Transaction,
            buffered: true
            );
    }

    /// <summary>
    /// Four-type multi-map; splitOn needs three boundary columns.
    /// </summary>
    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, TReturn> map, string splitOn, object? param = null)
    {
        return await Connection.QueryAsync(sql,
            map: map,
            param: param,
            splitOn: splitOn,
            transaction: Transaction,
            buffered: true
            );
    }

    /// <summary>
    /// Five-type multi-map; splitOn needs four boundary columns.
    /// </summary>
    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, Tfifth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, Tfifth, TReturn> map, string splitOn, object? param = null)
    {
        return await Connection.QueryAsync(sql,
            map: map,
            param: param,
            splitOn: splitOn,
            transaction: Transaction,
            buffered: true
            );
    }

    /// <summary>
    /// Six-type multi-map; splitOn needs five boundary columns.
    /// </summary>
    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, Tfifth, Sixth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, Tfifth, Sixth, TReturn> map, string splitOn, object? param = null)
    {
        return await Connection.QueryAsync(sql,
            map: map,
            param: param,
            splitOn: splitOn,
            transaction: Transaction,
            buffered: true
            );
    }

    /// <summary>
    /// The SQL must return a single-row integer count first and then the rows. The grids are read
    /// forward only in that order, and ReadFirstAsync throws if the first grid is empty.
    /// </summary>
    public async Task<ResultSet<T>> QueryMultipleAsync<T>(string sql, object? param = null)
    {
        using var result = await Connection.QueryMultipleAsync(sql, param, transaction: Transaction);
        return new ResultSet<T>
        {
            RecordCount = await result.ReadFirstAsync<int>(),
            Result = await result.ReadAsync<T>(true),
        };
    }

    /// <summary>
    /// The caller receives the open GridReader and must read its grids in order and dispose it.
    /// </summary>
    public async Task<SqlMapper.GridReader> QueryMultipleDataAsync(string sql, object? param = null)
    {
        return await Connection.QueryMultipleAsync(sql, param, transaction: Transaction);
    }

    #endregion

    #region Execute
    /// <summary>
    /// A null timeOut leaves the command timeout at its default.
    /// </summary>
    public async Task<int> ExecuteAsync(string sql, object? param = null, int? timeOut = null)
    {
        return await Connection.ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);
    }

    #endregion

    #region Dapper

    /// <summary>
    /// Returns the first column of the first row.
    /// </summary>
    public async Task<T> ExecuteScalarAsync<T>(string sql, object? param = null)
    {
        return await Connection.ExecuteScalarAsync<T>(sql, param, transaction: Transaction);
    }

    /// <summary>
    /// Throws when the query returns no rows.
    /// </summary>
    public async Task<T> QueryFirstAsync<T>(string sql, object? param = null)
    {
        return await Connection.QueryFirstAsync<T>(sql, param, transaction: Transaction);
    }

    /// <summary>
    /// Returns default when there are no rows and throws when there is more than one.
    /// </summary>
    public async Task<T> QuerySingleOrDefaultAsync<T>(string sql, object? param = null)
    {
        return await Connection.QuerySingleOrDefaultAsync<T>(sql, param, transaction: Transaction);
    }

    /// <summary>
    /// Returns default when there are no rows and ignores any extra rows.
    /// </summary>
    public async Task<T> QueryFirstOrDefaultAsync<T>(string sql, object? param = null)
    {
        return await Connection.QueryFirstOrDefaultAsync<T>(sql, param, transaction: Transaction);
    }
    #endregion


    /// <summary>
    /// Runs the statement first, then builds the audit entry from T's attributes and the entity's
    /// values, not from param. The row count from the statement is returned whatever happens to the
    /// log.
    /// </summary>
    public async Task<int> InsertAsync<T>(string sql, object? param = null, int? timeOut = null, object? entity = null)
    {
        var result = await Connection.ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);
        var type = typeof(T);
        // T must carry a TableAttribute, since the display-name lookup also reads it.
        var table = GetTableDisplayName(type);
        var keyNames = GetPropertyKeyName(type);
        var keyDisplays = GetPropertyKeyDisplay(type);
        // With a null entity each key contributes an empty value, so two keys give ";".
        var keyValues = GetPropertyKeyValueStr(keyNames, entity);
        var parentKeyValue = GetPropertyParentKeyValue(type, entity);
        var description = GetInsertLog<T>(entity);

        try
        {
            // The log call is started without being awaited, so the insert returns without waiting
            // for the audit row.
            InsertLogAsync(new List<LogParamDto>(1)
            {
                new()
                {
                    Description = description,
                }
            }, entityName: table, operationName: "ایجاد", keyNames: keyDisplays.Join(";"), keyValues: keyValues, parentKeyValue: parentKeyValue);
        }
        catch { }
        return result;
    }

    /// <summary>
    /// The old row is read before the statement runs; read afterwards, it would already hold the
    /// new values and show no differences. The differences are taken between the old row and param,
    /// and a log is written only if at least one exists.
    /// </summary>
    public async Task<int> UpdateAsync<T>(string sql, object? param = null, int? timeOut = null, object? entity = null)
    {

        var type = typeof(T);


        // param must expose T's key properties by name, matched without regard to case, so that
        // the old row can be found.
        var oldEntity = await GetBeforeUpdatedEntityAsync<T>(param);

        // Every property of param that is not NotMapped is compared with the old row.
        var changes = GetChanges<T>(oldEntity, param);

        var result = await Connection
            .ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);

        var table = GetTableDisplayName(type);
        var keyNames = GetPropertyKeyName(type);
        var keyDisplays = GetPropertyKeyDisplay(type);
        var keyValues = GetPropertyKeyValueStr(keyNames, entity);
        var parentKeyValue = GetPropertyParentKeyValue(type, entity);

        if (changes.Count > 0)
            InsertLogAsync(changes, entityName: table, operationName: "ویرایش", keyNames: keyDisplays.Join(";"), keyValues: keyValues, parentKeyValue: parentKeyValue);
        return result;
    }

    /// <summary>
    /// This untyped overload, and the one below, run the statement with no audit logging.
    /// </summary>
    public async Task<int> InsertAsync(string sql, object? param = null, int? timeOut = null)
    {
        return await Connection.ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);
    }

    public async Task<int> UpdateAsync(string sql, object? param = null, int? timeOut = null)
    {
        return await Connection.ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);
    }

    /// <summary>
    /// param is read dynamically, so it must have DocumentSerial, Code and FiscalYear members, or
    /// the runtime binder throws. Example: serial 15, code 3, and invoice item 3 with IsPrimary
    /// false gives no log. Serial 0, or an item not found, still logs.
    /// </summary>
    public async Task DeleteAsync<T>(string sql, object? param = null, int? timeOut = null)
    {
        dynamic serial = ((dynamic)param).DocumentSerial ?? 0;
        dynamic itemCode = ((dynamic)param).Code ?? 0;
        dynamic fiscalYear = ((dynamic)param).FiscalYear;
        // The invoice is fetched before the delete runs, so the lookup below sees it as it was.
        var order = _mediator.Send(new GetOrderingInvoiceQuery { Serial = serial, FiscalYear = fiscalYear }).Result.Data;
        var type = typeof(T);
        // The row is read before the delete so that the description can quote its values.
        var oldEntity = await GetBeforeUpdatedEntityAsync<T>(param);
        var result = await Connection.ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);
        var table = GetTableDisplayName(type);
        var keyNames = GetPropertyKeyName(type);
        var keyDisplays = GetPropertyKeyDisplay(type);
        // For deletes the key and parent values come from param, since no entity is passed.
        var keyValues = GetPropertyKeyValueStr(keyNames, param);
        var parentKeyValue = GetPropertyParentKeyValue(type, param);
        var description = GetDeleteLog<T>(oldEntity);
        var hasLog = true;
        if (serial != 0)
        {
            var resultItem = order.Items.FirstOrDefault(f => f.Code == itemCode);
            if (resultItem != null && !resultItem.IsPrimary)
            {
                hasLog = false;
            }
        }
        if (hasLog)
        {
            InsertLogAsync(new List<LogParamDto>(1)
                {
                    new()
                    {
                        Description = description,
                    }
                }, entityName: table, operationName: "حذف", keyNames: keyDisplays.Join(";"), keyValues: keyValues, parentKeyValue: parentKeyValue);
        }
    }

    /// <summary>
    /// Same flow as DeleteAsync without the invoice check: it always logs and discards the
    /// affected-row count.
    /// </summary>
    public async Task Delete2Async<T>(string sql, object? param = null, int? timeOut = null)
    {
        var type = typeof(T);
        var oldEntity = await GetBeforeUpdatedEntityAsync<T>(param);
        await Connection.ExecuteAsync(sql, param, transaction: Transaction, commandTimeout: timeOut);
        var table = GetTableDisplayName(type);
        var keyNames = GetPropertyKeyName(type);
        var keyDisplays = GetPropertyKeyDisplay(type);
        var keyValues = GetPropertyKeyValueStr(keyNames, param);
        var parentKeyValue = GetPropertyParentKeyValue(type, param);
        var description = GetDeleteLog<T>(oldEntity);
        InsertLogAsync(new List<LogParamDto>(1)
        {
            new()
            {
                Description = description,
            }
        }, entityName: table, operationName: "حذف", keyNames: keyDisplays.Join(";"), keyValues: keyValues, parentKeyValue: parentKeyValue);
    }

    /// <summary>
    /// The bulk copy runs on the unit's own connection and transaction.
    /// </summary>
    public async Task BulkCopyAsync(DataTable table, string destinationTable)
    {
        await DbConnectionFactory.BulkCopyAsync(Connection, Transaction, table, destinationTable);
    }

    #region Private helper methods
    /// <summary>
    /// The table name from TableAttribute is placed into generated SQL as it is.
    /// </summary>
    private static string GetTableName(Type type)
    {
        return type.GetCustomAttribute<TableAttribute>().Name;
    }
    /// <summary>
    /// The Display name is preferred for the log, but TableAttribute is read either way, so T needs
    /// it.
    /// </summary>
    private static string GetTableDisplayName(Type type)
    {
        var displayName = type.GetCustomAttribute<DisplayAttribute>()?.Name;
        var tableName = type.GetCustomAttribute<TableAttribute>().Name;
        return displayName ?? tableName;
    }
    /// <summary>
    /// The three key helpers all sort by property name before filtering, so index i refers to the
    /// same property in each array. GetBeforeUpdatedEntityAsync depends on this pairing. This one
    /// returns column names, falling back to the property name.
    /// </summary>
    private static string[] GetPropertyKey(Type type)
    {
        return type.GetProperties()
            .OrderBy(x => x.Name)
            .Where(x => x.GetCustomAttributes().Any(attribute => attribute is KeyAttribute))
            .Select(x => x.GetCustomAttribute<ColumnAttribute>()?.Name ?? x?.Name)
            .ToArray();
    }
    /// <summary>
    /// Property names of the keys, used to read values from objects.
    /// </summary>
    private static string[] GetPropertyKeyName(Type type)
    {
        return type.GetProperties()
            .OrderBy(x => x.Name)
            .Where(x => x.GetCustomAttributes().Any(attribute => attribute is KeyAttribute))
            .Select(x => x.Name)
            .ToArray();
    }
    /// <summary>
    /// Display names of the keys, used in the log's KeyName column.
    /// </summary>
    private static string[] GetPropertyKeyDisplay(Type type)
    {
        return type.GetProperties()
            .OrderBy(x => x.Name)
            .Where(x => x.GetCustomAttributes().Any(attribute => attribute is KeyAttribute))
            .Select(x => x.GetCustomAttribute<DisplayAttribute>()?.Name ?? x?.Name)
            .ToArray();
    }
    /// <summary>
    /// Matches without regard to case, so a param property "code" supplies key "Code". A null
    /// entity or no match gives null.
    /// </summary>
    private static string? GetPropertyKeyValue(string key, object entity)
    {
        var property = entity?.GetType().GetProperties().FirstOrDefault(x => key.Equals(x.Name, StringComparison.CurrentCultureIgnoreCase));
        if (property is null)
            return null;
        return property.GetValue(entity).ToStringEmpty();
    }

    /// <summary>
    /// Collects values of T's ForeignKey-marked properties, read from the entity's runtime type
    /// under the same names, and joins them with ";".
    /// </summary>
    private static string GetPropertyParentKeyValue(Type type, object entity)
    {
        var nonKeyProps = type.GetProperties()
            .Where(x => x.GetCustomAttributes().Any(attribute => attribute is ForeignKeyAttribute))
            .Select(x => entity?.GetType().GetProperty(x.Name).GetValue(entity));
        return nonKeyProps.Join(";");
    }

    /// <summary>
    /// Example: keys ["Code","Year"] with values 5 and 1402 give "5;1402". A key that is not found
    /// leaves an empty segment.
    /// </summary>
    private static string GetPropertyKeyValueStr(string[] keyNames, object entity)
    {
        string keyValue = "";

        for (int i = 0; i < keyNames.Length; i++)
        {
            string value = GetPropertyKeyValue(keyNames[i], entity);
            keyValue += (i > 0 ? ";" : "") + value;
        }
        return keyValue;
    }

    /// <summary>
    /// Aliases each column back to its property name so that the row maps onto T. Example: Title
    /// with Column("Name") becomes "[Title] = Main.[Name]".
    /// </summary>
    private static string[] GetPropertyNames(Type type)
    {
        return type.GetProperties()
           .Where(x => !x.GetCustomAttributes().Any(attribute => attribute is NotMappedAttribute))
           .Select(x => $"[{x.Name}] = Main.[{type.GetProperties().First(z => z.Name == x.Name).GetCustomAttribute<ColumnAttribute>()?.Name ?? x.Name}]")
           .ToArray();
    }

    /// <summary>
    /// Both arrays enumerate the same filtered properties in the same order, so Rel{index} matches
    /// between a column and its join. Example: a second relation with table Units, key Id, foreign
    /// key UnitId and property Title gives "[X] = Rel1.Title" and "LEFT JOIN Units AS Rel1 ON
    /// Rel1.Id = Main.UnitId".
    /// </summary>
    private static (string[], string[]) GetRelationProperty(Type type)
    {
        var properties = type.GetProperties()
        .Where(x => x.GetCustomAttributes().Any(attribute => attribute is RelationAttribute));

        var columns = properties
           .Select((x, index) => $"[{x.Name}] = Rel{index}.{x.GetCustomAttribute<RelationAttribute>().PropertyName}")
           .ToArray();
        var joins = properties
           .Select((x, index) => $" LEFT JOIN {x.GetCustomAttribute<RelationAttribute>().TableName} AS Rel{index} ON Rel{index}.{x.GetCustomAttribute<RelationAttribute>().Key} = Main.{x.GetCustomAttribute<RelationAttribute>().ForeignKey}")
           .ToArray();

        return (columns, joins);
    }

    /// <summary>
    /// When oldEntity is null, for example because no row was found, every non-null new value
    /// counts as a change. Properties with UpdatePropertyLogDescription use their template, and
    /// others get a default message built from their Display name.
    /// </summary>
    private static List<LogParamDto> GetChanges<T>(object? oldEntity, object newEntity)
    {
        var type = typeof(T);

        var res = new List<LogParamDto>();
        var properties = newEntity.GetType().GetProperties()
            .Where(x => !x.GetCustomAttributes().Any(attribute => attribute is NotMappedAttribute)).ToArray();
        foreach (var pro in properties)
        {
            var PropertyInfo = oldEntity?.GetType().GetProperty(pro.Name);
            object oldValue = null;
            if (PropertyInfo != null)
            {
                oldValue = PropertyInfo.GetValue(oldEntity);
            }
            var newValue = pro.GetValue(newEntity);
            // Static Equals treats two nulls as equal and compares boxed values by type and value,
            // so int 5 and long 5 count as a change.
            if (!Equals(oldValue, newValue))
            {
                var propDisplayName = type.GetProperty(pro.Name).GetCustomAttributes<UpdatePropertyLogDescriptionAttribute>().Any();
                if (propDisplayName)
                {
                    var description = GetUpdateLog<T>(newEntity, pro.Name, oldValue.ToStringEmpty());
                    res.Add(new()
                    {
                        Description = description,
                        FieldName = pro.Name
                    });
                }
                else
                {
                    var propName = type.GetProperty(pro.Name).GetCustomAttribute<DisplayAttribute>()?.Name ?? pro.Name;
                    res.Add(new()
                    {
                        Description = string.Format("مقدار {0} از {1} به {2} تغییر یافت", propName, oldValue, newValue),
                        FieldName = pro.Name
                    });
                }
            }
        }
        return res;
    }




    /// <summary>
    /// Replaces each {Name} in the template with that property's value on the entity. An unknown
    /// property or a null value becomes empty. Example: "Item {Code}" with Code 7 gives "Item 7".
    /// Without the attribute the result is "".
    /// </summary>
    private static string GetDeleteLog<T>(object entity)
    {
        var type = typeof(T);
        var description = type.GetCustomAttribute<DeleteLogDescriptionAttribute>()?.Description ?? "";

        if (description.IsNotEmpty())
        {
            var pattern = @"\{(?<key>\w+)\}";
            return Regex.Replace(description, pattern, match =>
            {
                var key = match.Groups["key"].Value;
                return type.GetProperty(key)?.GetValue(entity)?.ToStringEmpty() ?? "";
            });
        }
        return description;
    }

    /// <summary>
    /// Same placeholder substitution as the delete template, using values from the inserted entity.
    /// </summary>
    private static string GetInsertLog<T>(object entity)
    {
        var type = typeof(T);
        var description = type.GetCustomAttribute<InsertLogDescriptionAttribute>()?.Description ?? "";

        if (description.IsNotEmpty())
        {
            var pattern = @"\{(?<key>\w+)\}";
            return Regex.Replace(description, pattern, match =>
            {
                var key = match.Groups["key"].Value;
                return entity == null ? null : type.GetProperty(key)?.GetValue(entity)?.ToStringEmpty();
            });
        }
        return description;
    }

    /// <summary>
    /// {OldValue} is filled with the previous value; the other placeholders are read from the new
    /// entity. Example: "from {OldValue} to {Price}" with old 10 and new 12 gives "from 10 to 12".
    /// </summary>
    private static string GetUpdateLog<T>(object entity, string propertyName, string oldValue)
    {
        var type = typeof(T);
        var description = type.GetProperty(propertyName).GetCustomAttribute<UpdatePropertyLogDescriptionAttribute>()?.Description ?? "";

        if (description.IsNotEmpty())
        {
            var pattern = @"\{(?<key>\w+)\}";
            return Regex.Replace(description, pattern, match =>
            {
                var key = match.Groups["key"].Value;
                if (key == "OldValue")
                    return oldValue;
                return type.GetProperty(key)?.GetValue(entity)?.ToStringEmpty() ?? "";
            });
        }
        return description;
    }

    /// <summary>
    /// Builds one SELECT over T's mapped columns and relation columns from the table aliased Main,
    /// with LEFT JOINs and a WHERE clause on the keys. T needs at least one Key property, because
    /// the WHERE clause is built only from keys. Key values are bound as strings.
    /// </summary>
    private async Task<T> GetBeforeUpdatedEntityAsync<T>(object entity)
    {
        var type = typeof(T);
        var table = GetTableName(type);
        var properties = GetPropertyNames(type);
        var keys = GetPropertyKey(type);
        var keyNames = GetPropertyKeyName(type);
        var (relationProperty, joinRelation) = GetRelationProperty(type);
        var keyString = "";
        var keyParameters = new DynamicParameters();

        for (int i = 0; i < keys.Length; i++)
        {
            var value = GetPropertyKeyValue(keyNames[i], entity);
            // Example: key columns DocCode and Year give "Main.DocCode = @Key0 AND Main.Year =
            // @Key1".
            keyString += (i > 0 ? " AND " : "") + "Main." + keys[i].ToString() + " = @Key" + i;
            keyParameters.Add("Key" + i, value);
        }

        var selectCommand = $"SELECT " +
              $"\r\n{properties.Join(",")}{(relationProperty.Length != 0 ? "," : "")}{relationProperty.Join(",")}" +
              $"\r\nFROM {table} AS Main" +
              $"\r\n{joinRelation.Join(" ")}" +
              $"\r\nWHERE {keyString}";

        // Runs inside the unit's transaction, so it sees changes that the same unit has not yet
        // committed.
        return await QueryFirstOrDefaultAsync<T>(selectCommand, keyParameters);
    }

    /// <summary>
    /// Writes on its own connection built from the login's connection section, outside the unit's
    /// transaction. It returns quietly when login info is missing, and the outer catch keeps any
    /// failure from reaching the caller.
    /// </summary>
    private async Task InsertLogAsync(List<LogParamDto> changes, string entityName, string operationName, string keyNames, string keyValues, string? parentKeyValue = null)
    {
        try
        {
            if (_tokenHelper == null ||
                _tokenHelper.LoginInfo == null ||
                _tokenHelper.LoginInfo.ConnectionSection == null)
            {
                return;
            }

            var connectionString =
                $"Data Source={_tokenHelper.LoginInfo.ConnectionSection.Server};" +
                $"initial catalog={_tokenHelper.LoginInfo.ConnectionSection.Database};" +
                $"user id={_tokenHelper.LoginInfo.ConnectionSection.User};" +
                $"password={_tokenHelper.LoginInfo.ConnectionSection.Password};" +
                $"Application Name=سامانه ابری تحت وب قیاس1;" +
                $"MultipleActiveResultSets=True;" +
                $"trustServerCertificate=true;";

            using var logConnection = DbConnectionFactory.Create(connectionString);

            // Uses the request's RequestTime when it is set, so every log row of one request
            // shares a timestamp. A missing HttpContext throws here and is swallowed by the outer
            // catch.
            DateTime requestTime = _httpContextAccessor.HttpContext.Items.ContainsKey("RequestTime")
                ? (DateTime)_httpContextAccessor.HttpContext.Items["RequestTime"]
                : DateTime.Now;

            var clientIp = GetClientIp() ?? "";

            // Date, time and user code are written into the SQL text as literals, while the other
            // values are bound parameters.
            var sqlCommand = $@"INSERT INTO Gn_LogSystem(
   TblName,
   KeyName,
   KeyValue_New,
   Modify_Date,
   Sended,
   User_Code,
   NameAmaliat,
   Modify_Time,
   ComputerName,
   CodeGeneration,
   CodeShobeh,
   TozihatLog,
   Modify_DateM,
   ParentKeyValue,
   FieldName
)
VALUES(
   @TblName,
   @KeyName,
   @KeyValue,
   N'{requestTime.GetSystemDate()}',
   0,
   {_tokenHelper.LoginInfo.UserCode},
   @NameAmaliat,
   '{requestTime.GetFullTime()}',
   @ComputerName,
   1,
   1,
   @Description,
   {requestTime.GetSystemDateToSql()},
   @ParentKeyValue,
   @FieldName
)";

            // Writes one row per change; a failed row is skipped and the loop goes on to the next.
            foreach (var change in changes)
            {
                try
                {
                    await logConnection.ExecuteAsync(sqlCommand, new
                    {
                        Description = change.Description,
                        FieldName = change.FieldName,
                        TblName = entityName,
                        KeyName = keyNames,
                        KeyValue = keyValues,
                        NameAmaliat = operationName,
                        ComputerName = clientIp,
                        ParentKeyValue = parentKeyValue ?? ""
                    });
                }
                catch (Exception ex)
                {
                    var message = ex.Message;
                }
            }
        }
        catch
        {
            // فقط لاگ → بدون اثر روی عملیات اصلی
        }
    }

    /// <summary>
    /// When an X-Forwarded-For header is present, its first comma-separated entry replaces the
    /// socket address. An empty header value leaves null.
    /// </summary>
    private string GetClientIp()
    {
        var ip = _httpContextAccessor.HttpContext?.Connection?.RemoteIpAddress?.ToString();

        if (_httpContextAccessor.HttpContext?.Request.Headers.TryGetValue("X-Forwarded-For", out var forwardedIps) == true)
        {
            ip = forwardedIps.FirstOrDefault()?.Split(',').FirstOrDefault()?.Trim();
        }

        return ip;
    }


    #endregion
}
