/*
 * Holds the company's profile: name and owner, contact details, economic and national codes, a
 * thumbnail picture, a stamp image and an IsReal flag. The constructor is the only place values
 * arrive together, and each value can later be replaced through its public setter; nothing is
 * checked or derived.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// The company's single record in Gn_CompanyInfo; it is only read and updated.
    /// </summary>
    [Table("Gn_CompanyInfo")]
    public class CompanyInfo
    {
        /// <summary>
        /// Copies each argument into its property unchanged, with no null or format checks. Arrays
        /// are reference types, so the two byte arrays are kept by reference, and later changes to
        /// the caller's arrays show through PicThumb and Stamp.
        /// </summary>
        public CompanyInfo(string ownerName, string name, string summary, string email, string tel,
            string address, string url, string postalCode, string economicCode, string nationalCode,
            string mobileNo, byte[] picThumb, byte[] stamp, bool isReal)
        {
            OwnerName = ownerName;
            Name = name;
            Summary = summary;
            Email = email;
            Tel = tel;
            Address = address;
            URL = url;
            PostalCode = postalCode;
            EconomicCode = economicCode;
            NationalCode = nationalCode;
            MobileNo = mobileNo;
            PicThumb = picThumb;
            Stamp = stamp;
            IsReal = isReal;
        }

        /// <summary>
        /// An empty owner name keeps the stored one.
        /// </summary>
        public string OwnerName { get; set; }
        public string Name { get; set; }
        public string Summary { get; set; }
        public string Email { get; set; }
        public string Tel { get; set; }
        public string Address { get; set; }
        public string URL { get; set; }
        public string PostalCode { get; set; }
        public string EconomicCode { get; set; }
        public string NationalCode { get; set; }
        /// <summary>
        /// Stored in WebUserName.
        /// </summary>
        public string MobileNo { get; set; }
        public byte[] PicThumb { get; set; }
        public byte[] Stamp { get; set; }
        public bool IsReal { get; set; }
    }
}
