/*
 * Describes store handling records: a parameter model that StoreHandlingModel extends with
 * document serials, dates, display names and year, per-product detail rows with inventory, two
 * counts and a difference, a filter for those rows, and two summary count models. Dates are
 * carried both as nullable DateTime values and as separate strings.
 */
namespace RENNOTIA.Valtelix.UI.Models;
/// <summary>
/// Holds four document counts as long values and two from/to date pairs as strings rather than
/// DateTime.
/// </summary>
public class ConfirmStoreInfoModel 
{
    public long AllDocumentCount { get; set; }
    public long ControledDocumentCount { get; set; }
    public long InvalidDocumentCount { get; set; }
    public long NoControledDocumentCount { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public string ControledFromDateLocal { get; set; }
    public string ControledToDateLocal { get; set; }
}
public class RialStoreInfoModel
{
    public int RialCount { get; set; }
    public int NoRialCount { get; set; }
    public int ConfirmCount { get; set; }
    public int NoConfirmCount { get; set; }
}
public class StoreHandlingParamModel 
{
    public long Code { get; set; }
    public string Name { get; set; }
    public long StoreCode { get; set; }
    public long HandlingUserCode { get; set; }
    public string StartDateLocal { get; set; }
    public string EndDateLocal { get; set; }
    public long EmptyTagCount { get; set; }
    public List<ProductCodeModel> ProductList { get; set; }
}
/// <summary>
/// Inherits every parameter field; the added serials and DateTime values are nullable and may be
/// absent.
/// </summary>
public class StoreHandlingModel: StoreHandlingParamModel
{
    public long? ReducedDocumentSerial { get; set; }
    public long? AddedDocumentSerial { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string StoreName { get; set; }
    public string HandlingUserName { get; set; }
    public long Year { get; set; }
    public DateTime? RegDate { get; set; }
    public string RegDateLocal { get; set; }
}
public class StoreHandlingDetailModel
{
    public string ProductName { get; set; }
    public string ProductId { get; set; }
    /// <summary>
    /// واحد شمارش کالا
    /// </summary>
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public decimal Inventory { get; set; }
    /// <summary>
    /// Both counts are nullable, so a missing count stays distinct from zero, while Difference
    /// always holds a value.
    /// </summary>
    public decimal? SecondCounting { get; set; }
    public decimal? FirstCounting { get; set; }
    public decimal Difference { get; set; }
    public string StoreName { get; set; }
    public string HandlingUserName { get; set; }
    /// <summary>
    /// کد مدیریت رسیدگی
    /// </summary>
    public long HandlingCode { get; set; }
    public long Year { get; set; }
    public int __RowNo_ { get; set; }
    public int __RC { get; set; }
}
/// <summary>
/// Adds a handling code and a date string to the fields inherited from FilterParamModel.
/// </summary>
public class StoreHandlingDetailFilterParamModel : FilterParamModel
{
    public long HandlingCode { get; set; }
    public string DateLocal { get; set; }
}
