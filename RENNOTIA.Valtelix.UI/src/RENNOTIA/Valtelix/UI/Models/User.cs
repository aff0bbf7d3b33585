/*
 * Fills this object from the LUsers row whose UserCode equals Code, including its Tarafhesab child
 * and registration date. SetChildAsync runs the query on the connection it is passed, or on
 * ConnectionManager's when none is given. It returns true only when exactly one row comes back.
 * Several column names differ from the property names: Tozihat fills Summery, IsActiveUser fills
 * Active, and PicThumb fills PicUser.
 */
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using Microsoft.Data.SqlClient;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class User
{
    public long Code { get; set; }
    public string UserName { get; set; }
    public string Pasword { get; set; }
    public int State { get; set; }
    public string Summery { get; set; }
    public bool Active { get; set; }
    public string UserTelNo { get; set; }
    public bool AdminUser { get; set; }
    public byte[] PicUser { get; set; }
    public CorrespondentDto Tarafhesab { get; set; } = new CorrespondentDto();
    public string UserMobile { get; set; }
    public string UserEmail { get; set; }
    public bool FourceChangePass { get; set; }
    public long WebUserId { get; set; }
    public bool RabetValtelix { get; set; }
    /// <summary>
    /// Starts as the construction time; SetChildAsync replaces it from Reg_DateM when exactly one
    /// row is found.
    /// </summary>
    public DateTime RegDate { get; set; } = DateTime.Now;
    public async Task<bool> SetChildAsync(SqlConnection connection = null)
    {
        // A Code of zero or less skips the query and returns false, leaving every property
        // unchanged.
        if (Code <= 0) return false;
        var ws = $" SELECT * FROM LUsers WHERE UserCode = {Code}";
        List<dynamic> dataSet;
        if (connection == null)
            dataSet = await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(), ws);
        else
            dataSet = await RepositoryServices.RunGetTempDataSetAsync(connection, ws);

        // When zero rows or several rows come back, nothing is assigned and earlier values remain.
        if (dataSet.Count == 1)
        {
            Code = DataAccess.GetFieldValue(dataSet, "UserCode", 0).ToLong(-1);
            UserName = DataAccess.GetFieldValue(dataSet, "UserName", 0).ToStringEmpty();
            Pasword = DataAccess.GetFieldValue(dataSet, "PassWord", 0).ToStringEmpty();
            State = DataAccess.GetFieldValue(dataSet, "State", 0).ToInt(-1);
            Summery = DataAccess.GetFieldValue(dataSet, "Tozihat", 0).ToStringEmpty();
            Active = DataAccess.GetFieldValue(dataSet, "IsActiveUser", 0).ToBool();
            UserTelNo = DataAccess.GetFieldValue(dataSet, "UserTelNo", 0).ToStringEmpty();
            AdminUser = DataAccess.GetFieldValue(dataSet, "IsAdminUser", 0).ToBool();
            PicUser = DataAccess.GetFieldValue(dataSet, "PicThumb", 0).ToByteArray();
            // Tarafhesab.Code is set before Tarafhesab's SetChildAsync runs, and that call
            // receives the same connection argument, null included.
            Tarafhesab.Code = DataAccess.GetFieldValue(dataSet, "CodeTarafH", 0).ToLong(-1);
            await Tarafhesab.SetChildAsync(connection);
            UserMobile = DataAccess.GetFieldValue(dataSet, "UserMobile", 0).ToStringEmpty();
            UserEmail = DataAccess.GetFieldValue(dataSet, "UserEmail", 0).ToStringEmpty();
            FourceChangePass = DataAccess.GetFieldValue(dataSet, "FourceChangePass", 0).ToBool();
            WebUserId = DataAccess.GetFieldValue(dataSet, "WebUserId", 0).ToLong(-1);
            RabetValtelix = DataAccess.GetFieldValue(dataSet, "RabetValtelix",0).ToBool();
            // A null Reg_DateM sets RegDate to the time of loading instead of keeping the
            // construction-time default.
            DateTime? RegDateNull = DataAccess.GetFieldValue(dataSet, "Reg_DateM", 0).ToDateTime();
            if (RegDateNull == null)
            {
                RegDate = DateTime.Now;
            }
            else
            {
                RegDate = (DateTime)RegDateNull;               
            }

        }
        return dataSet.Count == 1;
    }
}
