/*
 * Company profile: identity numbers, contact and address details, an IsReal flag and image data;
 * nullable checks are off, so any string or array may be null without warnings.
 */
using RENNOTIA.Shared.Common.Models;

#nullable disable

using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo
{
    public class CompanyInfoDto
    {
        public string Name { get; set; }

        public string OwnerName { get; set; }

        public string NationalCode { get; set; }

        public string EconomicCode { get; set; }

        public string MobileNo { get; set; }

        public string Tel { get; set; }

        public string Address { get; set; }

        public string PostalCode { get; set; }

        public string Email { get; set; }

        public string URL { get; set; }

        public string Summary { get; set; }

        public bool IsReal { get; set; }

        /// <summary>
        /// Byte arrays PicThumb and Stamp sit beside the strings FileImage and Stamp64; this class
        /// does not relate or convert them, so a caller that changes one must update the other
        /// itself.
        /// </summary>
        public byte[] PicThumb { get; set; }

        public string FileImage { get; set; }

        public string Stamp64 { get; set; }

        public byte[] Stamp { get; set; }
    }
}
