/*
 * Holds a person's payroll profile: identity details, bank account, insurance number, employment
 * start and end, marital status and gender, status, personnel and equivalent codes, and whether
 * the person goes into the tax disk. The constructor copies every argument as given, and the Code
 * comes from the caller and is never generated here.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// The payroll record of a person, stored in Ed_Personel. Its Code is the code of the
    /// correspondent (party) the person already is.
    /// </summary>
    [Table("Ed_Personel")]
    public class Personnel
    {
        /// <summary>
        /// Only regDateLocal, code, maritalStatus, gender and includeInTaxDisk are non-nullable.
        /// Every other detail may be null and is kept as null.
        /// </summary>
        public Personnel(string regDateLocal, string? birthPlace, string? birthCertificatePlace,
            string? birthCertificateNumber, string? fatherName, long code, string? accountNumber, int? bankCode,
            string? insuranceNumber, string? startDateLocal, string? endDateLocal, string? summary,
            byte maritalStatus, byte gender, int? status, string? personnelNumber, string? equivalentCode,
            bool includeInTaxDisk)
        {
            RegDateLocal = regDateLocal;
            BirthPlace = birthPlace;
            BirthCertificatePlace = birthCertificatePlace;
            BirthCertificateNumber = birthCertificateNumber;
            FatherName = fatherName;
            Code = code;
            AccountNumber = accountNumber;
            BankCode = bankCode;
            InsuranceNumber = insuranceNumber;
            StartDateLocal = startDateLocal;
            EndDateLocal = endDateLocal;
            Summary = summary;
            MaritalStatus = maritalStatus;
            Gender = gender;
            Status = status;
            PersonnelNumber = personnelNumber;
            EquivalentCode = equivalentCode;
            IncludeInTaxDisk = includeInTaxDisk;
        }

        /// <summary>
        /// A long with no default in the constructor, so every Personnel must be built with a code
        /// chosen by the caller.
        /// </summary>
        public long Code { get; set; }

        /// <summary>
        /// Written on insert only.
        /// </summary>
        public string RegDateLocal { get; set; }

        public string? PersonnelNumber { get; set; }
        public string? FatherName { get; set; }
        public string? Summary { get; set; }
        public string? InsuranceNumber { get; set; }
        /// <summary>
        /// Both are stored as bytes, so each holds 0 to 255; the values they stand for are not
        /// defined here.
        /// </summary>
        public byte MaritalStatus { get; set; }
        public byte Gender { get; set; }
        public int? Status { get; set; }
        public string? BirthPlace { get; set; }
        public string? BirthCertificatePlace { get; set; }
        public string? BirthCertificateNumber { get; set; }
        /// <summary>
        /// The dates are kept as strings. Nothing checks their format or that the end comes after
        /// the start.
        /// </summary>
        public string? StartDateLocal { get; set; }
        public string? EndDateLocal { get; set; }
        public string? AccountNumber { get; set; }
        public int? BankCode { get; set; }
        public string? EquivalentCode { get; set; }
        public bool IncludeInTaxDisk { get; set; }
    }
}
