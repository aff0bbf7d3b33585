/*
 * Data shapes for customers and their turnover. CustomerParamModel is one flat record that mixes
 * identity, contact, account, group, location, balance and price-list fields. DuplicateCustomer
 * holds only a name, national code, mobile number and an optional Code. CustomerTypeModel and
 * CustomerPriceParamModel add their own filters to FilterComboParamModel.
 * CustomerTurnoverParamModel asks for a date range and a customer, and TurnoverAllSystemModel
 * returns the results as two separate lists of lite articles.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class CustomerParamModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public string NationalCode { get; set; }
        public string MobileNo { get; set; }
        public string MobileNo2 { get; set; }
        public string Address { get; set; }
        public long TafsilId { get; set; }
        /// <summary>
        /// TafsilCode is nullable while TafsilId is not, so a missing code reads as null but a
        /// missing TafsilId reads as 0.
        /// </summary>
        public Nullable<long> TafsilCode { get; set; }
        public string TafsilName { get; set; }
        /// <summary>
        /// MaxDebit, Debit and Credit are nullable, so "no value" (null) stays distinct from a real
        /// zero balance.
        /// </summary>
        public Nullable<decimal> MaxDebit { get; set; }
        public long CustomerGroupCode { get; set; }
        public string CustomerGroupName { get; set; }
        public string TafsilGroupName { get; set; }
        public Nullable<long> TafsilGroupCode { get; set; }
        public string CityName { get; set; }
        public Nullable<long> CityCode { get; set; }
        public string ProvinceName { get; set; }
        public Nullable<long> ProvinceCode { get; set; }
        public Nullable<decimal> Debit { get; set; }
        public Nullable<decimal> Credit { get; set; }
        public string CustomerTypeName { get; set; }
        public Nullable<long> CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        /// <summary>
        /// Unlike the nullable CurrencyCode, this is a plain int, so it reads 0 when no currency is
        /// supplied.
        /// </summary>
        public int CurrencyDecimalCount { get; set; }
        public bool HasPriceList1 { get; set; }
        public bool HasPriceList2 { get; set; }
        public bool HasPriceList3 { get; set; }
        public bool HasPriceList4 { get; set; }
        public bool HasPriceList5 { get; set; }
        public bool HasPriceList6 { get; set; }
        public bool IsCustomer { get; set; }
        public bool IsPersonnel { get; set; }
        public bool IsSupplier { get; set; }
        public bool IsMarketer { get; set; }
        public string PostalCode { get; set; }
        public string Tel { get; set; }
        public string Tel2 { get; set; }
        public string Tel3 { get; set; }
        public string EconomicCode { get; set; }
        public string Email { get; set; }
        public string CustomerBankNo { get; set; }
        public bool IsRealCustomer { get; set; }
        public string Summery { get; set; }
        /// <summary>
        /// PicThumb holds the raw image bytes, and HasPicThumb is a separate flag that nothing in
        /// this class sets from PicThumb, so callers must keep the two consistent.
        /// </summary>
        public byte[] PicThumb { get; set; }
        public string FileImage { get; set; }
        public bool HasPicThumb { get; set; }
        public string BirthDate { get; set; }
        public long __RC { get; set; }

    }
    public class DuplicateCustomer
    {
        public string Name { get; set; }
        public string NationalCode { get; set; }
        public string MobileNo { get; set; }
        public Nullable<long> Code { get; set; }
    }
    public class CustomerTypeModel : FilterComboParamModel
    {
        /// <summary>
        /// With this converter, System.Text.Json writes the enum as its member name rather than its
        /// number and reads it back from that name.
        /// </summary>
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public Utils.EnumManager.CustomerType Type { get; set; }
        public byte? ContactType { get; set; }
        public bool LoadPic { get; set; } = false;
    }

    public class CustomerPriceParamModel : FilterComboParamModel
    {
        public long CustomerCode { get; set; }
    }

    public class CustomerTurnoverParamModel
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long CustomerCode { get; set; }
        public List<long> MoainCodeList { get; set; }
    }

    /// <summary>
    /// The two kinds of turnover are kept in separate lists because their item shapes differ;
    /// either list reads null when it is not set.
    /// </summary>
    public class TurnoverAllSystemModel
    {
        public List<SaleArticleLiteModel> FactorTurnover { get; set; }
        public List<TrsArticleLiteModel> TrsTurnover { get; set; }
    }

    public class SaleArticleLiteModel
    {
        /// <summary>
        /// Most money fields here are nullable, but Amount is a plain decimal that reads 0 when
        /// absent.
        /// </summary>
        public decimal? ValueAdded { get; set; }
        public string ProductName { get; set; }
        public string UnitName { get; set; }
        public decimal? Discount { get; set; }
        public decimal? NetPrice { get; set; }
        public decimal Amount { get; set; }
        public string Summery { get; set; }
        public decimal? Price { get; set; }
        public long? AccDocumentCode { get; set; }
        public string DocumentTypeName { get; set; }
        public int StateInOut { get; set; }
    }

    public class TrsArticleLiteModel
    {
        public long Code { get; set; }
        public string OperationName { get; set; }
        public string OperationDesc { get; set; }
        public string ToTafsilName { get; set; }
        public long MoainCode { get; set; }
        public string TrackingCode { get; set; }
        public string Summery { get; set; }
        public string TrackingDateLocal { get; set; }
        /// <summary>
        /// TrackingDate is nullable and sits beside the string TrackingDateLocal; this class does
        /// not derive either one from the other.
        /// </summary>
        public DateTime? TrackingDate { get; set; }
        public decimal? Price { get; set; }
        public long? AccDocumentCode { get; set; }
    }
}
