/*
 * Loads a Tbltafzili row together with its group name from Tblmoain and its currency name and
 * decimal count from HS_Arzha. The lookup uses Id when Id is positive and falls back to Code
 * otherwise. A successful load fills the fields and turns credit limits of -1 into null. A failed
 * load resets most fields, so Code and Id become -1.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class HsTafsil
{
    /// <summary>
    /// Code and Id both start at -1, so a new instance makes SetChildAsync return false until one
    /// of them is set.
    /// </summary>
    public long Code { get; set; } = -1;
    public long CodeTafsilGroup { get; set; } = -1;
    public string NameTafsilGroup { get; set; }
    public long Id { get; set; } = -1;
    public string Name { get; set; }
    public bool HasTrackingDate { get; set; }
    public long CodeArz { get; set; } = -1;
    public long? CodeShobeh { get; set; } = -1;
    public bool HasTracking { get; set; }
    public string Tozihat { get; set; }
    /// <summary>
    /// After a load, null means the stored limit converted to -1; after a failed load both limits
    /// are 0.
    /// </summary>
    public decimal? MaxDebit { get; set; }
    public decimal? MaxCredit { get; set; }
    /// <summary>
    /// Not read or written by SetChildAsync.
    /// </summary>
    public long MainId { get; set; }
    public long DecimalCount { get; set; }
    public string CurrencyName { get; set; }

    public async Task<bool> SetChildAsync(SqlConnection connection = null)
    {
        // The -1 sentinel that MaxDebit and MaxCredit are compared against after loading.
        int id = -1;
        if ((Id <= 0) && (Code <= 0))
            return false;

        // Id takes precedence: with Id 7 and Code 42 the filter is Tf.id = 7, and with Id 0 and
        // Code 42 it is Tf.Code = 42. Because both joins are INNER, a row whose group or currency
        // row is absent returns nothing and takes the reset branch.
        string ws = " \r\n                           SELECT Tf.Code\r\n                                  ,CodeTafsilGroup = codemoain\r\n                                  ,NameTafsilGroup = Mo.Name\r\n                                  ,ID\r\n                                  ,Tf.Name\r\n                                  ,HasTrackingDate = HasDatePeyGiri\r\n                                  ,CodeArz\r\n                                  ,CodeShobeh\r\n                                  ,HasTracking = CASE WHEN IsPeyGiri = 1 THEN 1 ELSE 0 END\r\n                                  ,Tozihat = Tf.Comment\r\n                                  ,MaxDebit = EtebarBD\r\n                                  ,MaxCredit = EtebarBs  \r\n                                  ,CurrencyName = Az.Name\r\n                                  ,DecimalCount = Az.DecimalCount \r\n                           FROM Tbltafzili Tf WITH(NOLOCK) \r\n                           INNER JOIN Tblmoain Mo ON Tf.codemoain = Mo.Code \r\n                           INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz\r\n                           " +
                    $"{(Id > 0 ? $"WHERE Tf.id = {Id}" : $"WHERE Tf.Code = {Code}")}";

        List<object> dataSet = connection == null
            ? await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(isTransactional: false), ws)
            : await RepositoryServices.RunGetTempDataSetAsync(connection, ws);

        if (dataSet.Count == 1)
        {
            Code = DataAccess.GetFieldValue(dataSet, "Code", 0).ToLong(-1);
            CodeTafsilGroup = DataAccess.GetFieldValue(dataSet, "CodeTafsilGroup", 0).ToLong(-1);
            NameTafsilGroup = DataAccess.GetFieldValue(dataSet, "NameTafsilGroup", 0).ToStringEmpty();
            Id = DataAccess.GetFieldValue(dataSet, "ID", 0).ToLong(-1);
            Name = DataAccess.GetFieldValue(dataSet, "Name", 0).ToStringEmpty();
            HasTrackingDate = DataAccess.GetFieldValue(dataSet, "HasTrackingDate", 0).ToBool();
            CodeArz = DataAccess.GetFieldValue(dataSet, "CodeArz", 0).ToLong(-1);
            CodeShobeh = DataAccess.GetFieldValue(dataSet, "CodeShobeh", 0).ToLong(-1);
            HasTracking = DataAccess.GetFieldValue(dataSet, "HasTracking", 0).ToBool();
            Tozihat = DataAccess.GetFieldValue(dataSet, "Tozihat", 0).ToStringEmpty();
            // -1 is passed as the fallback here so the sentinel check below can catch it.
            MaxDebit = DataAccess.GetFieldValue(dataSet, "MaxDebit", 0).ToDecimal(-1);
            MaxCredit = DataAccess.GetFieldValue(dataSet, "MaxCredit", 0).ToDecimal(-1);
            DecimalCount = DataAccess.GetFieldValue(dataSet, "DecimalCount", 0).ToLong();
            CurrencyName = DataAccess.GetFieldValue(dataSet, "CurrencyName", 0).ToStringEmpty();
            // A limit of -1 becomes null, so a stored -1 and a fallback -1 are treated alike.
            if (MaxDebit == id)
                MaxDebit = null;
            if (MaxCredit == id)
                MaxCredit = null;
        }
        else
        {
            // No match, or several matches, clears Code and Id to -1, so a repeat call returns
            // false until the caller sets one again. CodeTafsilGroup, NameTafsilGroup,
            // DecimalCount and CurrencyName keep their earlier values.
            Code = -1;
            Id = -1;
            Name = "";
            HasTrackingDate = false;
            CodeArz = -1;
            CodeShobeh = -1;
            HasTracking = false;
            Tozihat = "";
            MaxDebit = 0;
            MaxCredit = 0;
        }
        return dataSet.Count == 1;
    }
}
