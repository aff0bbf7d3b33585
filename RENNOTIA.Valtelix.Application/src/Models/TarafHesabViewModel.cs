/*
 * Carries the fields of one TarafHesab record as settable properties with no logic of its own, so
 * data passes through it unchanged between layers.
 */
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class TarafHesabViewModel
    {
        /// <summary>
        /// Code_ThMain is nullable, so a missing value is told apart from 0, while Code_Th is a
        /// plain long that reads 0 when never set.
        /// </summary>
        public long? Code_ThMain { get; set; }
        public long Code_Th { get; set; }
        public string? Family { get; set; }
        public string? Lname { get; set; }
        public string? FtName { get; set; }
        public string? TelNo { get; set; }
        public string? TitleName { get; set; }
        /// <summary>
        /// BirthDate is kept as text, so no date parsing or format check happens in this class.
        /// </summary>
        public string? BirthDate { get; set; }
        public string? PassNo { get; set; }
        public string? NameCompany { get; set; }
        public string? CodeEghtesadi { get; set; }
        public string? Email { get; set; }
        public string? Adress { get; set; }
        public string? Adress2 { get; set; }
        public string? FaxNo { get; set; }
        public string? MobileNo { get; set; }
        public string? Tozihat { get; set; }
        public string? BirthPlace { get; set; }
        public string? CodeMelli { get; set; }
        public string? Hesab_Bank { get; set; }
        public string? Hesab_Bank2 { get; set; }
        public int? CodeControlEtebar { get; set; }
        /// <summary>
        /// SaghfeEtebar is non-nullable and reads 0 when not supplied, unlike the nullable
        /// CodeControlEtebar above it.
        /// </summary>
        public long SaghfeEtebar { get; set; }
        public bool TarafType { get; set; }
        public int? CodeOnvan { get; set; }
        public int? CodeGuild { get; set; }
        public string? CodePosti { get; set; }
        public string? SandoghPosti { get; set; }
        public string? Longitude { get; set; }
        public string? Latitude { get; set; }
        /// <summary>
        /// Mobile, phone, fax and email each come as up to three separate numbered fields rather
        /// than a list, so a fourth value has no place here.
        /// </summary>
        public string? MoBileNo2 { get; set; }
        public string? MoBileNo3 { get; set; }
        public string? TelNo2 { get; set; }
        public string? TelNo3 { get; set; }
        public string? FaxNo2 { get; set; }
        public string? FaxNo3 { get; set; }
        public string? Email2 { get; set; }
        public string? Email3 { get; set; }
        public int? CodeGeo { get; set; }
        public long? CodeRout { get; set; }
        public int? RoutOrder { get; set; }
        public int? CodeAlarm { get; set; }
        public int NoeTarfH { get; set; }
        /// <summary>
        /// Ten numbered extension columns are untyped strings; any meaning or format is left to the
        /// code that fills them.
        /// </summary>
        public string? TH_TarafHesabShExtCols1 { get; set; }
        public string? TH_TarafHesabShExtCols2 { get; set; }
        public string? TH_TarafHesabShExtCols3 { get; set; }
        public string? TH_TarafHesabShExtCols4 { get; set; }
        public string? TH_TarafHesabShExtCols5 { get; set; }
        public string? TH_TarafHesabShExtCols6 { get; set; }
        public string? TH_TarafHesabShExtCols7 { get; set; }
        public string? TH_TarafHesabShExtCols8 { get; set; }
        public string? TH_TarafHesabShExtCols9 { get; set; }
        public string? TH_TarafHesabShExtCols10 { get; set; }
        public string? RegDate_Th { get; set; }
        public long? CodeItem { get; set; }
    }
}
