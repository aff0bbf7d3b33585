/*
 * Input for an audience record: names, birth date as text, group code, phone and mobile numbers,
 * email, address fields, economic and national codes, a thumbnail as bytes, an active flag and a
 * type. CityCode, CountryCode, ZoneCode, Lat and Lng are nullable, so location data may be partly
 * absent.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience
{
    public class AudienceParamDto
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string BirthDate { get; set; }

        public long GroupCode { get; set; }

        public string Summary { get; set; }

        public string Tel { get; set; }

        public string Tel2 { get; set; }

        public string Tel3 { get; set; }

        public string MobileNo { get; set; }

        public string MobileNo2 { get; set; }

        public string Email { get; set; }

        public long? CityCode { get; set; }

        public string PostalCode { get; set; }

        public string Address { get; set; }

        public string EconomicCode { get; set; }

        public string NationalCode { get; set; }

        public byte[] PicThumb { get; set; }

        public bool IsActive { get; set; }

        public short Type { get; set; }

        public int? CountryCode { get; set; }

        public long? ZoneCode { get; set; }

        public float? Lat { get; set; }

        public float? Lng { get; set; }
    }
}
