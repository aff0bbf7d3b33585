namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

/// <summary>
/// Payment row for a tax invoice; idHeader matches the header's id.
/// </summary>
public class TaxPayment {
    public int id { get; set; } // N* Length: 6       PaymentSerialNumber       
    public int idHeader { get; set; } // N* Length: 6 Invoice Serial Number 
    public long iinn { get; set; } // N* Length: 15 IIN Of Header 
    /// <summary>
    /// Held as long, which stores at most 19 digits, so a 20-digit value does not fit.
    /// </summary>
    public long acn { get; set; } // N* Length: 20 Account Number 
    public long trmn { get; set; } // N* Length: 12 Terminal Number 
    public int pmt { get; set; } // N1         Length: 1        Payment Type Reference 
    public long trn { get; set; } // N1        Length: 20       Trace Number/Document Number(POS), Registration Number(Online Payment Gateway) 
    public long pcn { get; set; } // N* Length: 20 PAN/Cheque Number 
    public long pid { get; set; } // N* Length: 13 Payer Identifier/Paya Number 
    /// <summary>
    /// Date packed as a number in the commented format.
    /// </summary>
    public long pdt { get; set; } // N1        Length: 9       Payment Date Format: yymmmdd 
    public decimal pv { get; set; } // N* Length: 18 Payment Value 
}
