using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A correspondent (a person or company the business deals with), stored in TarafH. An audience
    /// is a contact of the customer club kept in the same table with ContactType 2. A code of zero
    /// or less is a new correspondent whose code the insert assigns.
    /// </summary>
    [Table("TarafH")]
    public class Correspondent
    {
        /// <summary>
        /// ContactType of a correspondent.
        /// </summary>
        public const byte CorrespondentContactType = 1;
        /// <summary>
        /// ContactType of an audience.
        /// </summary>
        public const byte AudienceContactType = 2;

        /// <summary>
        /// A correspondent with its roles, price list access and accounts.
        /// </summary>
        public Correspondent(string firstName, string lastName, long groupCode, string? summary, string? mobileNo,
            string? mobileNo2, string? birthDate, bool isSupplier, bool isCustomer, bool isMarketer, bool isPersonnel,
            bool accessPrice1, bool accessPrice2, bool accessPrice3, bool accessPrice4, bool accessPrice5,
            bool accessPrice6, short type, string? bankAccountNumber, string? economicCode, string? tel, string? tel2,
            string? tel3, byte[]? picThumb, string? email, string? nationalCode, bool isActive, string? postalCode,
            string? address, long? cityCode, long? zoneCode, float? lat, float? lng, long? detailAccountCode = null,
            long? detailAccountGroupCode = null, long? requestCode = null, int? countryCode = null)
            : this(firstName, lastName, groupCode, summary, mobileNo, mobileNo2, birthDate, type, economicCode, tel,
                tel2, tel3, picThumb, email, nationalCode, isActive, postalCode, address, cityCode, zoneCode, lat, lng,
                isSupplier, isCustomer, isMarketer, isPersonnel, requestCode, countryCode)
        {
            AccessPrice1 = accessPrice1;
            AccessPrice2 = accessPrice2;
            AccessPrice3 = accessPrice3;
            AccessPrice4 = accessPrice4;
            AccessPrice5 = accessPrice5;
            AccessPrice6 = accessPrice6;
            BankAccountNumber = bankAccountNumber;
            DetailAccountCode = detailAccountCode;
            DetailAccountGroupCode = detailAccountGroupCode;
        }

        /// <summary>
        /// A correspondent with its roles only, without price list access or accounts.
        /// </summary>
        public Correspondent(string firstName, string lastName, long groupCode, string? summary, string? mobileNo,
            string? mobileNo2, string? birthDate, short type, string? economicCode, string? tel, string? tel2,
            string? tel3, byte[]? picThumb, string? email, string? nationalCode, bool isActive, string? postalCode,
            string? address, long? cityCode, long? zoneCode, float? lat, float? lng, bool isSupplier, bool isCustomer,
            bool isMarketer, bool isPersonnel, long? requestCode = null, int? countryCode = null)
            : this(firstName, lastName, groupCode, summary, mobileNo, mobileNo2, birthDate, type, economicCode, tel,
                tel2, tel3, picThumb, email, nationalCode, isActive, postalCode, address, cityCode, zoneCode, lat, lng,
                requestCode, countryCode)
        {
            IsSupplier = isSupplier;
            IsCustomer = isCustomer;
            IsMarketer = isMarketer;
            IsPersonnel = isPersonnel;
            ContactType = CorrespondentContactType;
        }

        /// <summary>
        /// An audience of the customer club: no roles, no price list access and no accounts.
        /// </summary>
        public Correspondent(string firstName, string lastName, long groupCode, string? summary, string? mobileNo,
            string? mobileNo2, string? birthDate, short type, string? economicCode, string? tel, string? tel2,
            string? tel3, byte[]? picThumb, string? email, string? nationalCode, bool isActive, string? postalCode,
            string? address, long? cityCode, long? zoneCode, float? lat, float? lng, long? requestCode = null,
            int? countryCode = null)
        {
            FirstName = firstName;
            LastName = lastName;
            GroupCode = groupCode;
            Summary = summary;
            MobileNo = mobileNo;
            MobileNo2 = mobileNo2;
            BirthDate = birthDate;
            Type = type;
            EconomicCode = economicCode;
            Tel = tel;
            Tel2 = tel2;
            Tel3 = tel3;
            PicThumb = picThumb;
            Email = new Email(email);
            NationalCode = new NationalCode(nationalCode);
            IsActive = isActive;
            Address = new CorrespondentAddress(address, postalCode, cityCode);
            ZoneCode = zoneCode;
            Lat = lat;
            Lng = lng;
            Code = requestCode ?? 0;
            CountryCode = countryCode;
            ContactType = AudienceContactType;
            RegDateLocal = DateTime.Now.GetSystemDate();
        }

        public long Code { get; set; }
        /// <summary>
        /// Stored in Name.
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Stored in Famil.
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// Stored in CodeGrp.
        /// </summary>
        public long GroupCode { get; set; }
        /// <summary>
        /// Stored in Tozihat.
        /// </summary>
        public string? Summary { get; set; }
        public string? MobileNo { get; set; }
        public string? MobileNo2 { get; set; }
        public string? BirthDate { get; set; }
        public bool IsSupplier { get; set; }
        public bool IsCustomer { get; set; }
        /// <summary>
        /// Stored in IsSeller.
        /// </summary>
        public bool IsMarketer { get; set; }
        /// <summary>
        /// Stored in IsPersonel.
        /// </summary>
        public bool IsPersonnel { get; set; }
        /// <summary>
        /// Access to price lists 1 to 6 (HasPriceList1 to HasPriceList6).
        /// </summary>
        public bool AccessPrice1 { get; set; }
        public bool AccessPrice2 { get; set; }
        public bool AccessPrice3 { get; set; }
        public bool AccessPrice4 { get; set; }
        public bool AccessPrice5 { get; set; }
        public bool AccessPrice6 { get; set; }
        /// <summary>
        /// Stored in IsHaghighi.
        /// </summary>
        public short Type { get; set; }
        /// <summary>
        /// Stored in ShomareHesab.
        /// </summary>
        public string? BankAccountNumber { get; set; }
        /// <summary>
        /// Stored in CodeEgtesadi.
        /// </summary>
        public string? EconomicCode { get; set; }
        /// <summary>
        /// Stored in TelPhone; Tel2 in TelPhoneZarori.
        /// </summary>
        public string? Tel { get; set; }
        public string? Tel2 { get; set; }
        public string? Tel3 { get; set; }
        /// <summary>
        /// Null stores NULL.
        /// </summary>
        public byte[]? PicThumb { get; set; }
        public Email Email { get; set; }
        public NationalCode NationalCode { get; set; }
        public bool IsActive { get; set; }
        public CorrespondentAddress Address { get; set; }
        public long? ZoneCode { get; set; }
        public float? Lat { get; set; }
        public float? Lng { get; set; }
        /// <summary>
        /// Detail account (Hesab_No) and its group (Moain_No).
        /// </summary>
        public long? DetailAccountCode { get; set; }
        public long? DetailAccountGroupCode { get; set; }
        public int? CountryCode { get; set; }
        /// <summary>
        /// 1 for a correspondent, 2 for an audience.
        /// </summary>
        public byte ContactType { get; set; }
        /// <summary>
        /// Local date of registration, stored in Date_ and RegDate_Th.
        /// </summary>
        public string RegDateLocal { get; set; }
    }

    /// <summary>
    /// Postal address of a correspondent: the text (Address), postal code (CodePosti) and city.
    /// </summary>
    public class CorrespondentAddress
    {
        public CorrespondentAddress(string? address, string? postalCode, long? cityCode)
        {
            Address = address;
            PostalCode = postalCode;
            CityCode = cityCode;
        }

        public string? Address { get; set; }
        public string? PostalCode { get; set; }
        public long? CityCode { get; set; }
    }

    /// <summary>
    /// An e-mail address.
    /// </summary>
    public class Email
    {
        public Email(string? value)
        {
            Value = value;
        }

        public string? Value { get; set; }
    }

    /// <summary>
    /// A national identification code.
    /// </summary>
    public class NationalCode
    {
        public NationalCode(string? value)
        {
            Value = value;
        }

        public string? Value { get; set; }
    }
}
