using System;
using System.Collections.Generic;
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

/// <summary>
/// Invoice header for the tax authority. Field names follow that service's wire format and must not
/// be renamed.
/// </summary>
public class TaxHeader {
    /// <summary>
    /// Seller and buyer tax identification numbers.
    /// </summary>
    public string tins { get; set; }
    public string tinb { get; set; }
    public int tob { get; set; }
    public string sbc { get; set; }
    public string bid { get; set; }
    public string bpc { get; set; }
    public string? bpn { get; set; }
    public string bbc { get; set; }
    public int ft { get; set; }
    public string scln { get; set; }
    public string scc { get; set; }
    public string crn { get; set; }
    public string billid { get; set; }
    public int id { get; set; } // N* Length: 6 SellerInternalSerialNumber 
    public string taxid { get; set; }
    /// <summary>
    /// Issue and creation times held as long numbers.
    /// </summary>
    public long indatim { get; set; }
    public long indati2m { get; set; }
    public int inty { get; set; }
    public string? inno { get; set; }
    /// <summary>
    /// Set only when this invoice references an earlier one.
    /// </summary>
    public string irtaxid { get; set; } // t string   Length: 32   Tax ID of invoice referenced 
    public int inp { get; set; }
    public int ins { get; set; }
    public decimal tprdis { get; set; } // N* Length: 18 Total price before discount 
    public decimal tdis { get; set; } // N* Length: 18 Total discount 
    public decimal tadis { get; set; } // N* Length: 18 Total price after discount 
    public decimal tvam { get; set; } // N* Length: 18 Total VAT 
    public decimal todam { get; set; } // N* Length: 18 Total Other duties and amounts 
    /// <summary>
    /// Expected to equal tadis + tvam + todam.
    /// </summary>
    public decimal tbill { get; set; } // N* Length: 18 Total invoice amount 
    public int setm { get; set; } // N1 Length: 1 Type of payment settlement 
    /// <summary>
    /// Cash plus installment payments should make up tbill for mixed settlement.
    /// </summary>
    public decimal cap { get; set; } // N* Length: 18 Total cash payment 
    public decimal insp { get; set; } // N* Length: 18 Total installment payment 
    public decimal tvop { get; set; } // N* Length: 18 VAT Payment 
    public decimal? torv { get; set; } // N* Length: 18 Value of return goods 
    public decimal? tocv { get; set; } // N* Length: 18 Value of other than cash returned goods 
    public string? cdcn { get; set; } // t string Length: 30 Customs Declaration Number 
    public int? cdcd { get; set; } // Date of customs declaration 
    public decimal? tonw { get; set; } // N* Length: 18 Total net weight 
    public string? cdcdstr { get; set; } // Customs date 
    /// <summary>
    /// Local date and time strings alongside the DateTime values.
    /// </summary>
    public string? FC_Date { get; set; }
    public string? FC_Time { get; set; }
    public DateTime? DateM { get; set; }
    public DateTime? RegDateM { get; set; } // RegDate 
    public decimal tax17 { get; set; } // N* Length: 18 Tax Commission 
    /// <summary>
    /// Line items and payments; both lists belong to this header.
    /// </summary>
    public List<TaxDetail> Details { get; set; }
    public List<TaxPayment> Payments { get; set; }
    /// <summary>
    /// Internal serial that links the header back to the local invoice.
    /// </summary>
    public long InvoiceSerial { get; set; }
}
