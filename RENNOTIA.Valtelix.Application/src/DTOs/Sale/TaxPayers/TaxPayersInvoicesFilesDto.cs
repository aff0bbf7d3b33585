/*
 * Models an inquiry result: a reference number and a status string, and a detail object holding a
 * success flag, a confirmation id, and lists of errors and warnings that share one entry shape.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

public class InquiryResultDto
{
    public string ReferenceNumber { get; set; } = null!;
    public string Status { get; set; } = null!;
    public InquiryResultDetailDto Result { get; set; } = null!;
}

public class InquiryResultDetailDto
{
    public string confirmationReferenceId { get; set; } = null!;
    /// <summary>
    /// Both lists start as null! rather than empty, so they are null until deserialized or
    /// assigned.
    /// </summary>
    public List<InquiryResultErrorDto> error { get; set; } = null!;
    public List<InquiryResultErrorDto> warning { get; set; } = null!;
    public bool success { get; set; }
}

public class InquiryResultErrorDto
{
    public string code { get; set; } = null!;
    /// <summary>
    /// msg and message have no initializer, so either one can be null.
    /// </summary>
    public string msg { get; set; }
    public string message { get; set; }
    public string errorType { get; set; } = null!;
}
