namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

/// <summary>
/// Line item for a tax invoice; idheader matches the header's id.
/// </summary>
public class TaxDetail {
    public int id { get; set; } // N*         Length: 6       SenderSerialNumber 
    public int idheader { get; set; } // N*  Length: 6   Invoice Serial Number 
    public string sstid { get; set; } // t string Length: 15 Goods/Services ID 
    public string sstt { get; set; } // t string Length: 1000 Name 
    public string mu { get; set; } // t string  Length: 1000   Measurement Unit 
    public decimal am { get; set; } // N* Length: 18 Quantity 
    public decimal fee { get; set; } // N* Length: 18 Unit Sales Price 
    public decimal cfee { get; set; } // N* Length: 18 Unit Sales Price After Tariff Reduction (in case of sales to tariff zones) 
    public string cut { get; set; } // t string Length: 30 Reference code in the statistical model 
    public decimal exr { get; set; } // N* Length: 18 Exchange rate 
    public decimal prdis { get; set; } // N* Length: 18 Price before discount 
    public decimal dis { get; set; } // N* Length: 18 Discount 
    /// <summary>
    /// adis equals prdis minus dis. Example: 1000 - 100 = 900.
    /// </summary>
    public decimal adis { get; set; } // N* Length: 18 Price after discount 
    public decimal vra { get; set; } // N* Length: 18 VAT Rate 
    /// <summary>
    /// vam is adis times vra, taken as a percent. Example: 900 at 9 gives 81.
    /// </summary>
    public decimal vam { get; set; } // N* Length: 18 VAT amount 
    public string odt { get; set; } // t string Length: 30 Title of duty and other accounts 
    public decimal odr { get; set; } // N* Length: 18 Duties and other calculation rates 
    public decimal odam { get; set; } // N* Length: 18 Amount of duties and other affairs 
    public string olt { get; set; } // t string Length: 30 Title of Other Legal Authorities(In case of food, medicine and health) 
    public decimal olr { get; set; } // N* Length: 18 Rate of other legal authorities (in the case of food, medicine and health) 
    public decimal olam { get; set; } // N* Length: 18 The amount of other legal authorities (in the case of food, medicine and health) 
    public decimal consfee { get; set; } // N* Length: 18 Construction fee (immovable property) 
    public decimal spro { get; set; } // N* Length: 18 Seller's profit (immovable property) 
    public decimal bros { get; set; } // N* Length: 18 Seller's brokerage (immovable property) 
    public decimal tcpbs { get; set; } // N* Length: 18 Total construction fee, brokerage and seller's profit 
    public decimal cop { get; set; } // N* Length: 18 TAX Payment Code 
    public decimal vop { get; set; } // N* Length: 18 Tariff Reduction Payment Value 
    public string bsrn { get; set; } // t string Length: 30 Registration Number of Cost Contract and Broker Commission 
    /// <summary>
    /// Line total: adis + vam + odam + olam.
    /// </summary>
    public decimal tsstam { get; set; } // N* Length: 18 Total Goods/Services Amount 
    public decimal? ssrv { get; set; } // N* Length: 18 Clearance Service Fee (Customs Import) 
    public decimal? sscv { get; set; } // N* Length: 18 Government Customs Fee (Customs Import) 
    public decimal? nw { get; set; } // N* Length: 18 Net weight 
}
