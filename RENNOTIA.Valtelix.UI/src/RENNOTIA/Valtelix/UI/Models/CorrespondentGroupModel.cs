/*
 * Loads a correspondent group's code, name and description from Th_TarafHGroups by its code,
 * optionally on a caller-supplied connection.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class CorrespondentGroupModel
{
    /// <summary>
    /// Starts at -1 so SetChildAsync returns false without querying until a positive code is
    /// assigned.
    /// </summary>
    public long Code { get; set; } = -1;
    public string Name { get; set; }
    public string Summery { get; set; }

    public async Task<bool> SetChildAsync(SqlConnection connection = null)
    {
        if (Code <= 0)
            return false;
        string ws = $" SELECT code, Name, Tozihat FROM Th_TarafHGroups WHERE code = {Code}";
        List<object> dataSet = connection == null
            ? await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(isTransactional: false), ws)
            : await RepositoryServices.RunGetTempDataSetAsync(connection, ws);

        if (dataSet.Count == 1)
        {
            Code = DataAccess.GetFieldValue(dataSet, "code", 0).ToLong(-1);
            Name = DataAccess.GetFieldValue(dataSet, "Name", 0).ToStringEmpty();
            Summery = DataAccess.GetFieldValue(dataSet, "Tozihat", 0).ToStringEmpty();
        }
        // True only for exactly one matching row; otherwise Name and Summery keep whatever values
        // they had.
        return dataSet.Count == 1;
    }
}
