/*
 * One log entry for a Pos, linked back through PosCode. It holds the transfer time as a local
 * string, the approval and error text, the PAN, reference and terminal strings, and the Amount.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;

public class PosLogDto
{
    public long Code { get; set; }

    public string TransferDateTimeLocal { get; set; }
    
    public string Approve { get; set; }
    
    public string PAN { get; set; }
    
    /// <summary>
    /// This is a long, not a decimal, so it holds whole numbers only.
    /// </summary>
    public long Amount { get; set; }
    
    public string ReferenceNo { get; set; }
    
    public string TerminalId { get; set; }
    
    public string ErrorDescription { get; set; }

    public long PosCode { get; set; }
}
