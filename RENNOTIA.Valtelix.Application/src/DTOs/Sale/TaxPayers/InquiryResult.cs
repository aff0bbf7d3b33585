/*
 * Models a status inquiry reply: an outer record with reference number and status wraps a detail
 * record that holds a success flag plus error and warning lists, both using one entry type.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

public class InquiryResultDto {
    public string ReferenceNumber { get; set; }
    public string Status { get; set; }
    public InquiryResultDetailDto Result { get; set; }
}

public class InquiryResultDetailDto {
    public string confirmationReferenceId { get; set; }
    public List<InquiryResultErrorDto> error { get; set; }
    public List<InquiryResultErrorDto> warning { get; set; }
    public bool success { get; set; }
}

public class InquiryResultErrorDto {
    public string code { get; set; }
    public string msg { get; set; }
    public string message { get; set; }
    public string errorType { get; set; }
}
