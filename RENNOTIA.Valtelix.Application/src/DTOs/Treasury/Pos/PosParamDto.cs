/*
 * Parameter shape for a Pos. Like PosDto, it carries the connection details. It differs in taking
 * Type as the PosType enum and adding Address, and it has no Code, name strings or PosKey.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury.Pos;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;

public class PosParamDto
{
    public string Name { get; set; }

    public long BankAccountCode { get; set; }

    public string Address { get; set; }

    public string Summary { get; set; }

    public PosType Type { get; set; }
    
    public string TerminalId { get; set; }
    
    public string ServerIp { get; set; }
    
    public string PosIp { get; set; }
    
    public string AcceptorId { get; set; }
    
    public string SerialNo { get; set; }
    
    public int? PortSpeed { get; set; }
    
    public string PortName { get; set; }
    
    public bool IsActive { get; set; }
    
    public long? FloatingChequeSubsidiaryAccountCode { get; set; }
}
