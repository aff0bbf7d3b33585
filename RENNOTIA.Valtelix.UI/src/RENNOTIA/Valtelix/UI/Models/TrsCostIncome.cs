/*
 * Fills this object from one Trs_Hazineh_Daramad row, found by Code or, when Code is unset, by Id
 * and Type. It then loads Moain from the row's CodeMoain. SetChildAsync uses the connection it is
 * given, or ConnectionManager's when none is passed, and returns true only when exactly one row
 * matched.
 */
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.Domain.Constants;
using Microsoft.Data.SqlClient;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class TrsCostIncome
{
    public string Name { get; set; }
    public long Code { get; set; } = -1;
    public MoainDto Moain { get; set; } = new MoainDto();
    public long Id { get; set; }
    public int Type { get; set; }

    public async Task<bool> SetChildAsync(SqlConnection connection = null)
    {
        // A positive Code or a positive Id is required; with neither, no query runs and the method
        // returns false.
        if (Code <= 0 && Id <= 0) return false;
        // Code takes priority: Code 12 gives "Code = 12" even when Id is set, while Code 0, Id 5
        // and Type 2 give "Id = 5 AND Type = 2".
        var whereClause = Code > 0 ? $"Code = {Code}" : $"Id = {Id} AND Type = {Type}";
        var ws = $@" 
                           SELECT Code, Id, Name, CodeMoain, Type 
                           FROM Trs_Hazineh_Daramad 
                           WHERE {whereClause}";
        List<dynamic> dataSet;
        if (connection == null)
            dataSet = await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(), ws);
        else
            dataSet = await RepositoryServices.RunGetTempDataSetAsync(connection, ws);

        // When zero rows or several rows match, every property keeps its earlier value.
        if (dataSet.Count == 1)
        {
            Code = DataAccess.GetFieldValue(dataSet, "Code", 0).ToLong(-1);
            Name = DataAccess.GetFieldValue(dataSet, "Name", 0).ToStringEmpty();
            Id = DataAccess.GetFieldValue(dataSet, "Id", 0).ToLong(-1);
            Type = DataAccess.GetFieldValue(dataSet, "Type", 0).ToInt(-1);
            Moain.Code = DataAccess.GetFieldValue(dataSet, "CodeMoain", 0).ToLong(-1);
            await Moain.SetChildAsync();
        }
        return dataSet.Count == 1;
    }
}
