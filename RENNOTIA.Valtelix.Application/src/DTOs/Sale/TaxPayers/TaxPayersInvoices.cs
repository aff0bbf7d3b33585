/*
 * Holds one invoice header in a fixed field layout with short lowercase names that are kept as
 * they stand. Beside them sit cased fields for date and time strings, two nullable DateTime values
 * and the invoice serial. Details and Payments hold the TaxDetail and TaxPayment entries belonging
 * to this header. Most fields are plain strings, ints and decimals, and the nullable ones can be
 * left unset.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

public class TaxHeader
{
    public string tins { get; set; }
    public string tinb { get; set; }
    public int tob { get; set; }
    public string sbc { get; set; }
    public string bid { get; set; }
    public string bpc { get; set; }
    public string bpn { get; set; }
    public string bbc { get; set; }
    public int ft { get; set; }
    public string scln { get; set; }
    public string scc { get; set; }
    public string crn { get; set; }
    public string billid { get; set; }
    public int id { get; set; }
    public string taxid { get; set; }
    /// <summary>
    /// indatim and indati2m are long values, not DateTime, while DateM and RegDateM further down
    /// hold nullable DateTime values.
    /// </summary>
    public long indatim { get; set; }
    public long indati2m { get; set; }
    public int inty { get; set; }
    public string inno { get; set; }
    public string irtaxid { get; set; }
    public int inp { get; set; }
    public int ins { get; set; }
    public decimal tprdis { get; set; }
    public decimal tdis { get; set; }
    public decimal tadis { get; set; }
    public decimal tvam { get; set; }
    public decimal todam { get; set; }
    public decimal tbill { get; set; }
    public int setm { get; set; }
    public decimal cap { get; set; }
    public decimal insp { get; set; }
    public decimal tvop { get; set; }
    /// <summary>
    /// The nullable members from torv through insr can stay null when no value applies. The
    /// non-nullable decimals and ints default to 0 instead.
    /// </summary>
    public decimal? torv { get; set; }
    public decimal? tocv { get; set; }
    public string cdcn { get; set; }
    public int? cdcd { get; set; }
    public decimal? tonw { get; set; }
    public int? insr { get; set; }
    public string nti1 { get; set; }
    public string nti2 { get; set; }
    public string cdcdstr { get; set; }
    /// <summary>
    /// FC_Date and FC_Time are strings, kept apart from the DateTime fields below.
    /// </summary>
    public string FC_Date { get; set; }
    public string FC_Time { get; set; }
    public DateTime? DateM { get; set; }
    public DateTime? RegDateM { get; set; }
    public decimal tax17 { get; set; }
    /// <summary>
    /// Both lists start as null! rather than empty, so each is null until assigned and must be set
    /// before anything enumerates it.
    /// </summary>
    public List<TaxDetail> Details { get; set; } = null!;
    public List<TaxPayment> Payments { get; set; } = null!;
    public long InvoiceSerial { get; set; }
}
