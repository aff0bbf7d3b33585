/*
 * Pos result fields, all held as nullable strings, including CreateOn. Nothing is parsed or typed
 * here, so any of them may be null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury;

public class PosResultDto
{
    public string? RRN { get; set; }
    
    public string? ResNum { get; set; }
    
    public string? CardMaskNumber { get; set; }
    
    public string? ResponseCode { get; set; }

    public string? TerminalID { get; set; }
    
    public string? CreateOn { get; set; }
    
    public string? TraceNumber { get; set; }
}
