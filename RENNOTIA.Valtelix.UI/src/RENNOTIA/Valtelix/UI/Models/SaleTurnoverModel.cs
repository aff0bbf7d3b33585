/*
 * A flat, logic-free row type that puts several prefixed groups of columns side by side in one
 * object, so a single result row can fill it. The Column attributes from
 * System.ComponentModel.DataAnnotations.Schema name the result column each property maps to when a
 * mapper honors them. A few properties take a different name from their column, and some carry no
 * attribute, so they are matched by their own name. Dates and quantities are held as strings,
 * while other values are decimal, long, int or bool.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.UI.Models;

public class SaleTurnoverModel
{
    /// <summary>
    /// The property name differs from its column: the attribute maps SerialNo onto SerialNumber, so
    /// the attribute string, not the property name, must match the source column.
    /// </summary>
    [Column("SerialNo")]
    public string? SerialNumber { get; set; }

    [Column("ExpireDate")]
    public string? ExpireDate { get; set; }

    /// <summary>
    /// UnitDecimalCount and code have no Column attribute, so they bind by property name, and
    /// renaming either changes which column fills it.
    /// </summary>
    public int UnitDecimalCount { get; set; }
    public long code { get; set; }

    /// <summary>
    /// DateSanadF is a non-nullable string, unlike most strings here, yet it has no initializer, so
    /// it stays null until a mapper or caller sets it.
    /// </summary>
    [Column("DateSanadF")]
    public string DateSanadF { get; set; }

    [Column("FC_ID")]
    public long FC_ID { get; set; }

    [Column("FC_Code")]
    public long FC_Code { get; set; }

    [Column("FC_CodeUser")]
    public string? FC_CodeUser { get; set; }

    [Column("FC_Code_Tarafh")]
    public long FC_Code_Tarafh { get; set; }

    [Column("FC_Code_Tarafh2")]
    public long FC_Code_Tarafh2 { get; set; }
    /// <summary>
    /// Correspondent2Name has no attribute, so it is filled by a name match and not through the
    /// FC_Code_Tarafh2 property next to it.
    /// </summary>
    public string? Correspondent2Name { get; set; }

    /// <summary>
    /// Every property here whose name contains Date or Time is a string, so no parsing or format
    /// check happens on assignment.
    /// </summary>
    [Column("FC_DateM")]
    public string? FC_DateM { get; set; }

    [Column("FC_DateF")]
    public string? FC_DateF { get; set; }

    [Column("FC_Date_Reg")]
    public string? FC_Date_Reg { get; set; }

    [Column("FC_Date_Edit")]
    public string? FC_Date_Edit { get; set; }

    [Column("FC_State")]
    public long FC_State { get; set; }

    [Column("FC_Tozihat")]
    public string? FC_Tozihat { get; set; }

    [Column("Fc_SalMali")]
    public long Fc_SalMali { get; set; }

    [Column("Fc_MablaghAvarez")]
    public decimal Fc_MablaghAvarez { get; set; }

    [Column("MablaghMaliat")]
    public decimal MablaghMaliat { get; set; }

    [Column("FC_AddressTahvilKala")]
    public string? FC_AddressTahvilKala { get; set; }

    [Column("FC_AddressTahvilFactor")]
    public string? FC_AddressTahvilFactor { get; set; }

    [Column("FC_KarParDaz")]
    public string? FC_KarParDaz { get; set; }

    [Column("FC_BazarYab")]
    public long FC_BazarYab { get; set; }
    public string? MarketerName { get; set; }

    /// <summary>
    /// Typed as long, so any fractional part in the source column cannot be held here; the same
    /// applies to FC_Takhfif.
    /// </summary>
    [Column("FC_MablagBazarYab")]
    public long FC_MablagBazarYab { get; set; }

    [Column("FC_Takhfif")]
    public long FC_Takhfif { get; set; }
    /// <summary>
    /// FC_Picture has no Column attribute, unlike the FC_ properties around it, so it binds by its
    /// property name.
    /// </summary>
    public string? FC_Picture { get; set; }

    [Column("FC_Gatee")]
    public bool FC_Gatee { get; set; }

    [Column("FC_InsertTime")]
    public string? FC_InsertTime { get; set; }

    [Column("Fc_EditTime")]
    public string? Fc_EditTime { get; set; }

    [Column("FC_CodeUserInsert")]
    public long FC_CodeUserInsert { get; set; }

    [Column("FC_CodeUserUpdate")]
    public long FC_CodeUserUpdate { get; set; }

    [Column("FC_CodeUserGhatie")]
    public long FC_CodeUserGhatie { get; set; }

    [Column("Fc_IsSanadUpdated")]
    public long Fc_IsSanadUpdated { get; set; }

    [Column("CodeHsSanad")]
    public long CodeHsSanad { get; set; }

    [Column("Fc_CustomerDesc")]
    public string? Fc_CustomerDesc { get; set; }

    [Column("TH_NoeeTarafH")]
    public long TH_NoeeTarafH { get; set; }

    [Column("TH_IsHaghighi")]
    public bool TH_IsHaghighi { get; set; }

    [Column("TH_Moain_No")]
    public long TH_Moain_No { get; set; }

    [Column("KA_Name")]
    public string? KA_Name { get; set; }

    [Column("Ka_Name_unit_base")]
    public string? Ka_Name_unit_base { get; set; }

    [Column("TH_FullNameFamil")]
    public string? TH_FullNameFamil { get; set; }

    /// <summary>
    /// The four quantity properties are strings, so sums or comparisons need parsing first;
    /// UnitDecimalCount sits beside them, but nothing in this class applies it.
    /// </summary>
    [Column("RZ_Qty_In")]
    public string? RZ_Qty_In { get; set; }

    [Column("RZ_Qty_Out")]
    public string? RZ_Qty_Out { get; set; }

    [Column("QtyOut")]
    public string? QtyOut { get; set; }
    [Column("QtyIn")]
    public string? QtyIn { get; set; }

    /// <summary>
    /// The value columns from here on are decimal and keep exact base-10 fractions, unlike the
    /// long-typed FC_MablagBazarYab and FC_Takhfif above.
    /// </summary>
    [Column("Rz_SumMablagh_Arzbase")]
    public decimal Rz_SumMablagh_Arzbase { get; set; }

    [Column("Arzeshafzodeh_ArzBase")]
    public decimal Arzeshafzodeh_ArzBase { get; set; }

    [Column("Rz_Takhfif_Riz_ArzBase")]
    public decimal Rz_Takhfif_Riz_ArzBase { get; set; }

    [Column("KhalesSanad_Arzbase")]
    public decimal KhalesSanad_Arzbase { get; set; }

    [Column("RZ_Fi")]
    public decimal RZ_Fi { get; set; }

    [Column("AN_Name")]
    public string? AN_Name { get; set; }

    [Column("FT_Name")]
    public string? FT_Name { get; set; }

    [Column("TH_Hesab_No")]
    public long TH_Hesab_No { get; set; }

    [Column("TH_Name")]
    public string? TH_Name { get; set; }

    [Column("TH_Famil")]
    public string? TH_Famil { get; set; }

    [Column("TH_Fname")]
    public string? TH_Fname { get; set; }

    [Column("TH_Address")]
    public string? TH_Address { get; set; }

    [Column("TH_TelPhone")]
    public string? TH_TelPhone { get; set; }

    [Column("TH_Takhfif")]
    public long TH_Takhfif { get; set; }

    [Column("Fc_NameBazaryab")]
    public string? Fc_NameBazaryab { get; set; }

    [Column("FT_NoeeGardesh")]
    public long FT_NoeeGardesh { get; set; }

    [Column("FT_StateMojodi")]
    public long FT_StateMojodi { get; set; }

    [Column("FT_Tozihat")]
    public string? FT_Tozihat { get; set; }

    [Column("FT_CodeMoadel")]
    public long FT_CodeMoadel { get; set; }

    [Column("KA_Unit")]
    public string? KA_Unit { get; set; }

    /// <summary>
    /// SettlementTypeName is a non-nullable string with no attribute or initializer, so it defaults
    /// to null and binds by property name.
    /// </summary>
    public string SettlementTypeName { get; set; }

    /// <summary>
    /// Here the attributes rename the columns: RZ_Code_kala fills ProductCode and Ka_Shenaseh fills
    /// ProductId, so queries must keep those column names.
    /// </summary>
    [Column("RZ_Code_kala")]
    public long ProductCode { get; set; }
    [Column("Ka_Shenaseh")]
    public string? ProductId { get; set; }

    /// <summary>
    /// __RowNo_ (int) and __RC (long) have no attribute, so each binds only to a column with
    /// exactly that name.
    /// </summary>
    public int __RowNo_ { get; set; }
    public long __RC { get; set; }
}
