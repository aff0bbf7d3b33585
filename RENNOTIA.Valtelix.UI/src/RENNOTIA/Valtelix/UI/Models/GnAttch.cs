/*
 * Holds one attachment and loads its binary data, caption and file name from Gn_Attachs by FileId.
 * The query runs on the caller's connection, or on a new non-transactional one when none is given.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class GnAttch
{
    public long FileId { get; set; }
    public string FileAttchsString { get; set; }
    public byte[] FileAttchs { get; set; }
    public string FileCaption { get; set; }
    public string FileName { get; set; } //اسم فایل جهت اتچ در هردس
    public bool FileDeleted { get; set; }
    public long FileSize { get; set; }

    public async Task<bool> GetFileAttchsAsync(SqlConnection connection = null)
    {
        // Ids of zero or below are rejected before any query is built.
        if (FileId <= 0)
            return false;

        // Of the selected columns, only AttachData, Caption and FileName are copied back; FileSize
        // and FileAttchsString are not set by this load.
        string sqlcommand = $" SELECT Id,GroupName,SanadKey,DateAttach,AttachData,Caption, FileName FROM Gn_Attachs WHERE id = {FileId}";
        List<object> dataSet = connection == null
            ? await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(isTransactional: false), sqlcommand)
            : await RepositoryServices.RunGetTempDataSetAsync(connection, sqlcommand);

        if (dataSet.Count == 1)
        {
            FileAttchs = DataAccess.GetFieldValue(dataSet, "AttachData", 0).ToByteArray();
            FileCaption = DataAccess.GetFieldValue(dataSet, "Caption", 0).ToStringEmpty();
            FileName = DataAccess.GetFieldValue(dataSet, "FileName", 0).ToStringEmpty();
            // A successful load clears any earlier FileDeleted flag on this instance.
            FileDeleted = false;
        }

        return dataSet.Count == 1;
    }
}
