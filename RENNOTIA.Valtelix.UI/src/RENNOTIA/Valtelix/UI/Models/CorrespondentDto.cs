/*
 * Loads one correspondent row from TarafH by Code and copies its columns into this object's
 * properties. The same query joins a city table for province and city names, and a per-account
 * balance for the current fiscal year. It also fills the two nested objects, CustomerGroup and
 * TafsilInfo, by setting their Code and awaiting their own SetChildAsync. Those nested loads get
 * the same connection argument this method received. When that argument is null, each load takes
 * its own non-transactional connection from ConnectionManager.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class CorrespondentDto
{
    /// <summary>
    /// Lookup key for SetChildAsync; a value of zero or below makes it return false without
    /// querying, and a successful load writes back the code read from the row.
    /// </summary>
    public long Code { get; set; }
    public string Name { get; set; }
    public string NationalCode { get; set; }
    public string MobileNo { get; set; }
    public string Address { get; set; }
    /// <summary>
    /// This class never creates this object, so it must be assigned before SetChildAsync runs,
    /// because the load writes its Code and then calls its SetChildAsync.
    /// </summary>
    public HsTafsil TafsilInfo { get; set; }
    /// <summary>
    /// Same rule as TafsilInfo: assign it before SetChildAsync, which sets its Code from the
    /// CodeGrp column and then loads it.
    /// </summary>
    public CorrespondentGroupModel CustomerGroup { get; set; }
    public string PostalCode { get; set; }
    public string Summery { get; set; }
    public string CustomerBankNo { get; set; }
    public string Email { get; set; }
    public long? CityCode { get; set; }
    /// <summary>
    /// Filled from the first two characters of CityCode, so a city code of 2105 gives province 21.
    /// </summary>
    public long? ProvinceCode { get; set; }
    public string ProvinceName { get; set; }
    public string CityName { get; set; }
    public string Address2 { get; set; }
    public string EconomicCode { get; set; }
    public bool IsRealCustomer { get; set; }
    public string Tel { get; set; }
    public string TelPhone2 { get; set; }
    public string FamilyName { get; set; }
    public string PassNo { get; set; }
    public string BirthDate { get; set; }
    public bool HasPriceList1 { get; set; }
    public bool HasPriceList2 { get; set; }
    public bool HasPriceList3 { get; set; }
    public bool HasPriceList4 { get; set; }
    public bool HasPriceList5 { get; set; }
    public bool HasPriceList6 { get; set; }
    public bool IsSupplier { get; set; }
    public bool IsCustomer { get; set; }
    public bool IsPersonnel { get; set; }
    public bool IsMarketer { get; set; }
    public byte[] PicThumb { get; set; }
    /// <summary>
    /// Debit and Credit hold the two sides of the net balance of the correspondent's account over
    /// LoginInformation.LoginInfo.CurrentYear; the query leaves at most one of them nonzero.
    /// </summary>
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }
    public bool IsActive { get; set; }

    /// <summary>
    /// Returns true only when exactly one row matches; with zero or several rows no property
    /// changes and the nested objects are not loaded.
    /// </summary>
    public async Task<bool> SetChildAsync(SqlConnection connection = null)
    {
        if (Code <= 0)
            return false;

        // Subquery T sums Badahkar and Bastankar per Hasab_No in TblDetail for the current year,
        // and M splits their difference into two sides. With sums 500 and 300 the difference is
        // 200, giving Mondeh_Bed = NULLIF(200, -200) = 200 and Mondeh_Bes = NULLIF(200, 200),
        // which is NULL and becomes 0. A difference of -40 gives 0 and 40, and 0 gives 0 and 0.
        // The LEFT JOINs keep the correspondent row when no city or ledger rows exist, leaving
        // those columns null.
        string ws = $" \r\n                           SELECT Th.code\r\n                                 ,name\r\n                                 ,famil\r\n                                 ,CodeGrp\r\n                                 ,PassNo\r\n                                 ,BirthDate\r\n                                 ,Address\r\n                                 ,AddressTahvilFactor\r\n                                 ,TelPhone\r\n                                 ,TelPhoneZarori\r\n                                 ,MobileNo\r\n                                 ,CodeEgtesadi\r\n                                 ,Tozihat\r\n                                 ,Email\r\n                                 ,Hesab_No\r\n                                 ,ShomareHesab\r\n                                 ,CodeMelli\r\n                                 ,CodePosti\r\n                                 ,IsHaghighi\r\n                                 ,CityCode\r\n                                 ,HasPriceList1\r\n                                 ,HasPriceList2\r\n                                 ,HasPriceList3\r\n                                 ,HasPriceList4\r\n                                 ,HasPriceList5\r\n                                 ,HasPriceList6\r\n                                 ,IsSupplier\r\n                                 ,IsCustomer\r\n                                 ,IsPersonel\r\n                                 ,IsSeller\r\n                                 ,ProvinceCode = LEFT(CityCode,2) \r\n                                 ,ProvinceName =  Sh.Ostan\r\n                                 ,CityName = Sh.Shahr\r\n                                 ,PicThumb \r\n                                 ,Debit = M.Mondeh_Bed\r\n                                 ,Credit = M.Mondeh_Bes\r\n                           FROM TarafH Th \r\n                           LEFT JOIN ValtelixPlusExtDbApp..Gn_Shahr Sh ON Sh.ShahrCode = CityCode\r\n                           LEFT JOIN (SELECT Rz.code\r\n                                            ,Mondeh_Bed = ISNULL(NULLIF(ABS(Badahkar - Bastankar), -(Badahkar - Bastankar)), 0)\r\n                                            ,Mondeh_Bes = ISNULL(NULLIF(ABS(Badahkar - Bastankar), Badahkar - Bastankar), 0)\r\n                                        FROM TblTafzili Rz \r\n                                        LEFT JOIN (SELECT Hasab_No\r\n                                                         ,Badahkar = SUM(Badahkar)\r\n                                                         ,Bastankar = SUM(Bastankar) \r\n                                                     FROM TblDetail \r\n                                                     WHERE(1 = 1) \r\n                                                       AND SalMali = {LoginInformation.LoginInfo.CurrentYear}\r\n                                                       AND Hasab_No IS NOT NULL \r\n                                                     GROUP BY Hasab_No \r\n                                                   )T ON T.Hasab_No = Rz.Code\r\n                                     )M ON M.Code = Th.Hesab_No \r\n                           WHERE Th.code = {Code}";

        // A null argument means a fresh non-transactional connection; otherwise the query runs on
        // the caller's connection, so it can share that connection's transaction.
        List<object> dataSet = connection == null
            ? await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(isTransactional: false), ws)
            : await RepositoryServices.RunGetTempDataSetAsync(connection, ws);

        if (dataSet.Count == 1)
        {
            Code = DataAccess.GetFieldValue(dataSet, "code", 0).ToLong(-1);
            Name = DataAccess.GetFieldValue(dataSet, "Name", 0).ToStringEmpty();
            FamilyName = DataAccess.GetFieldValue(dataSet, "Famil", 0).ToStringEmpty();
            // The group code must be set before its load, since
            // CorrespondentGroupModel.SetChildAsync looks up by Code and returns false for zero or
            // below.
            CustomerGroup.Code = DataAccess.GetFieldValue(dataSet, "CodeGrp", 0).ToLong(-1);
            await CustomerGroup.SetChildAsync(connection);
            PassNo = DataAccess.GetFieldValue(dataSet, "PassNo", 0).ToStringEmpty();
            BirthDate = DataAccess.GetFieldValue(dataSet, "BirthDate", 0).ToStringEmpty();
            Address = DataAccess.GetFieldValue(dataSet, "Address", 0).ToStringEmpty();
            Address2 = DataAccess.GetFieldValue(dataSet, "AddressTahvilFactor", 0).ToStringEmpty();
            Tel = DataAccess.GetFieldValue(dataSet, "TelPhone", 0).ToStringEmpty();
            TelPhone2 = DataAccess.GetFieldValue(dataSet, "TelPhoneZarori", 0).ToStringEmpty();
            MobileNo = DataAccess.GetFieldValue(dataSet, "MobileNo", 0).ToStringEmpty();
            EconomicCode = DataAccess.GetFieldValue(dataSet, "CodeEgtesadi", 0).ToStringEmpty();
            Summery = DataAccess.GetFieldValue(dataSet, "Tozihat", 0).ToStringEmpty();
            Email = DataAccess.GetFieldValue(dataSet, "Email", 0).ToStringEmpty();
            // HsTafsil.SetChildAsync filters by Id whenever Id is positive, so this Code only
            // drives the lookup while TafsilInfo.Id is zero or below.
            TafsilInfo.Code = DataAccess.GetFieldValue(dataSet, "Hesab_No", 0).ToLong(-1);
            await TafsilInfo.SetChildAsync(connection);
            CustomerBankNo = DataAccess.GetFieldValue(dataSet, "ShomareHesab", 0).ToStringEmpty();
            NationalCode = DataAccess.GetFieldValue(dataSet, "CodeMelli", 0).ToStringEmpty();
            PostalCode = DataAccess.GetFieldValue(dataSet, "CodePosti", 0).ToStringEmpty();
            IsRealCustomer = DataAccess.GetFieldValue(dataSet, "IsHaghighi", 0).ToBool();
            CityCode = DataAccess.GetFieldValue(dataSet, "CityCode", 0).ToLong(-1);
            ProvinceCode = DataAccess.GetFieldValue(dataSet, "ProvinceCode", 0).ToLong(-1);
            ProvinceName = DataAccess.GetFieldValue(dataSet, "ProvinceName", 0).ToStringEmpty();
            CityName = DataAccess.GetFieldValue(dataSet, "CityName", 0).ToStringEmpty();
            HasPriceList1 = DataAccess.GetFieldValue(dataSet, "HasPriceList1", 0).ToBool();
            HasPriceList2 = DataAccess.GetFieldValue(dataSet, "HasPriceList2", 0).ToBool();
            HasPriceList3 = DataAccess.GetFieldValue(dataSet, "HasPriceList3", 0).ToBool();
            HasPriceList4 = DataAccess.GetFieldValue(dataSet, "HasPriceList4", 0).ToBool();
            HasPriceList5 = DataAccess.GetFieldValue(dataSet, "HasPriceList5", 0).ToBool();
            HasPriceList6 = DataAccess.GetFieldValue(dataSet, "HasPriceList6", 0).ToBool();
            IsSupplier = DataAccess.GetFieldValue(dataSet, "IsSupplier", 0).ToBool();
            IsCustomer = DataAccess.GetFieldValue(dataSet, "IsCustomer", 0).ToBool();
            IsPersonnel = DataAccess.GetFieldValue(dataSet, "IsPersonel", 0).ToBool();
            IsMarketer = DataAccess.GetFieldValue(dataSet, "IsSeller", 0).ToBool();
            PicThumb = DataAccess.GetFieldValue(dataSet, "PicThumb", 0).ToByteArray();
            Debit = DataAccess.GetFieldValue(dataSet, "Debit", 0).ToDecimal();
            Credit = DataAccess.GetFieldValue(dataSet, "Credit", 0).ToDecimal();
        }
        // Same count test as above, so the result matches whether the properties were filled.
        return dataSet.Count == 1;
    }
}
