/*
 * Correspondent row read from storage. [Column] attributes bind properties to stored column names
 * that differ from the property names, such as LastName to Famil and Code to Code_Th. Properties
 * without the attribute, like IsPrivate, DetailAccountName, ProvinceCode, HasPicThumb and
 * ClubGroupName, bind by their own name under the usual mapping convention.
 */
using RENNOTIA.Shared.Common.Models;



using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public sealed class CorrespondentsDto
{
    /// <summary>
    /// A property can be renamed without breaking the mapping while its attribute stays; editing
    /// the attribute string changes which column it binds to.
    /// </summary>
    [Column("Name")]
    public string FirstName { get; set; } = null!;

    [Column("Famil")]
    public string LastName { get; set; } = null!;

    [Column("BirthDate")]
    public string? BirthDate { get; set; }

    [Column("CodeGrp")]
    public long GroupCode { get; set; }

    [Column("Tozihat")]
    public string? Summary { get; set; }

    /// <summary>
    /// The six access flags bind in order to HasPriceList1 through HasPriceList6.
    /// </summary>
    [Column("HasPriceList1")]
    public bool AccessPrice1 { get; set; }

    [Column("HasPriceList2")]
    public bool AccessPrice2 { get; set; }

    [Column("HasPriceList3")]
    public bool AccessPrice3 { get; set; }

    [Column("HasPriceList4")]
    public bool AccessPrice4 { get; set; }

    [Column("HasPriceList5")]
    public bool AccessPrice5 { get; set; }

    [Column("HasPriceList6")]
    public bool AccessPrice6 { get; set; }

    [Column("IsSeller")]
    public bool IsMarketer { get; set; }

    [Column("IsCustomer")]
    public bool IsCustomer { get; set; }

    [Column("IsSupplier")]
    public bool IsSupplier { get; set; }

    /// <summary>
    /// The column name keeps the spelling IsPersonel, not the property's IsPersonnel, and has to
    /// match the stored name exactly.
    /// </summary>
    [Column("IsPersonel")]
    public bool IsPersonnel { get; set; }

    [Column("TelPhone")]
    public string? Tel { get; set; }

    [Column("MobileNo")]
    public string? MobileNo { get; set; }

    [Column("Email")]
    public string? Email { get; set; }

    [Column("CityCode")]
    public long? CityCode { get; set; }

    [Column("CodePosti")]
    public string? PostalCode { get; set; }

    [Column("Address")]
    public string? Address { get; set; }

    [Column("CodeEgtesadi")]
    public string? EconomicCode { get; set; }

    [Column("CodeMelli")]
    public string? NationalCode { get; set; }

    [Column("ShomareHesab")]
    public string? BankAccountNumber { get; set; }

    public bool IsPrivate { get; set; }

    [Column("EtebarBD")]
    public decimal? MaxDebit { get; set; }

    [Column("Code_Th")]
    public long Code { get; set; }
    
    [Column("Hesab_no")]
    public long DetailAccountCode { get; set; }
    
    [Column("IdTf4")]
    public long DetailAccountId { get; set; }

    public string DetailAccountName { get; set; } = null!;

    [Column("Moain_No")]
    public long DetailAccountGroupCode { get; set; }

    [Column("nameGroupTafsil")]
    public string DetailAccountGroupName { get; set; } = null!;

    public long ProvinceCode { get; set; }

    [Column("NameOstan")]
    public string ProvinceName { get; set; } = null!;

    [Column("NameShahr")]
    public string CityName { get; set; } = null!;

    [Column("NameGroup")]
    public string GroupName { get; set; } = null!;

    public bool HasPicThumb { get; set; }

    /// <summary>
    /// The two balance columns differ in case, mandehBd and mandehBS; both properties are nullable,
    /// so a missing balance reads as null.
    /// </summary>
    [Column("mandehBd")]
    public decimal? Debit { get; set; }

    [Column("mandehBS")]
    public decimal? Credit { get; set; }

    [Column("DecimalCount")]
    public int DetailAccountCurrencyDecimalCount { get; set; }

    [Column("NameNoe")]
    public string TypeName { get; set; } = null!;

    [Column("NameArz")]
    public string DetailAccountCurrencyName { get; set; } = null!;

    [Column("CodeArz")]
    public long DetailAccountCurrencyCode { get; set; }

    [Column("Name")]
    public string Name { get; set; } = null!;

    [Column("Date_")]
    public string RegDateLocal { get; set; } = null!;

    [Column("IsActive")]
    public bool IsActive { get; set; }

    /// <summary>
    /// The property is a short, so the IsHaghighi value is read as a number rather than a bool.
    /// </summary>
    [Column("IsHaghighi")]
    public short Type { get; set; }

    /// <summary>
    /// Has no attribute and is nullable, so it binds to a column named ClubGroupName and stays null
    /// when the row has no value.
    /// </summary>
    public string? ClubGroupName { get; set; }
}
