namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

/// <summary>
/// One invoice header with its detail and payment rows. A default serializer writes member names
/// exactly as declared, so renaming or recasing one changes the produced shape.
/// </summary>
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
    /// These are plain longs, not DateTime values, and nothing here converts them.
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
    /// The nullable members here and below can be left unset. The non-nullable decimals read as 0
    /// instead.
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
    /// Kept as preformatted strings and never parsed here.
    /// </summary>
    public string FC_Date { get; set; }
    public string FC_Time { get; set; }
    public DateTime? DateM { get; set; }
    public DateTime? RegDateM { get; set; }
    public decimal tax17 { get; set; }
    /// <summary>
    /// null! only silences the nullable warning. Both lists stay null until a caller assigns them,
    /// so fill them before enumerating.
    /// </summary>
    public List<TaxDetail> Details { get; set; } = null!;
    public List<TaxPayment> Payments { get; set; } = null!;
    public long InvoiceSerial { get; set; }
}

/// <summary>
/// One payment row of a TaxHeader.
/// </summary>
public class TaxPayment
{
    public int id { get; set; }
    /// <summary>
    /// Spelled idHeader here but idheader in TaxDetail. Case-sensitive mapping has to match each
    /// spelling.
    /// </summary>
    public int idHeader { get; set; }
    public long iinn { get; set; }
    public long acn { get; set; }
    public long trmn { get; set; }
    public int pmt { get; set; }
    public long trn { get; set; }
    public long pcn { get; set; }
    public long pid { get; set; }
    public long pdt { get; set; }
    public decimal pv { get; set; }
}

/// <summary>
/// One detail row of a TaxHeader. Its string members have no initializer and start as null.
/// </summary>
public class TaxDetail
{
    public int id { get; set; }
    public int idheader { get; set; }
    public string sstid { get; set; }
    public string sstt { get; set; }
    public string mu { get; set; }
    public decimal am { get; set; }
    public decimal fee { get; set; }
    public decimal cfee { get; set; }
    public string cut { get; set; }
    public decimal exr { get; set; }
    public decimal prdis { get; set; }
    public decimal dis { get; set; }
    public decimal adis { get; set; }
    public decimal vra { get; set; }
    public decimal vam { get; set; }
    public string odt { get; set; }
    public decimal odr { get; set; }
    public decimal odam { get; set; }
    public string olt { get; set; }
    public decimal olr { get; set; }
    public decimal olam { get; set; }
    public decimal consfee { get; set; }
    public decimal spro { get; set; }
    public decimal bros { get; set; }
    public decimal tcpbs { get; set; }
    public decimal cop { get; set; }
    public decimal vop { get; set; }
    public string bsrn { get; set; }
    public decimal tsstam { get; set; }
    public decimal? ssrv { get; set; }
    public decimal? sscv { get; set; }
    public decimal? nw { get; set; }
}
