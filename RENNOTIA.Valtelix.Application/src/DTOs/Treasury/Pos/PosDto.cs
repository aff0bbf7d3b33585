/*
 * Describes a Pos: its code and name, the linked bank account code and name, and connection
 * details such as port, serial number, terminal and acceptor ids, server and device IPs and a key.
 * It also carries an active flag and an optional floating cheque subsidiary account code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;

public class PosDto
{
    public long Code { get; set; }

    public string Name { get; set; }
    
    public long BankAccountCode { get; set; }
    
    public string BankAccountName { get; set; }
    
    public string Summary { get; set; }
    
    /// <summary>
    /// This is a plain int with a TypeName string beside it, whereas PosParamDto takes the PosType
    /// enum.
    /// </summary>
    public int Type { get; set; }
    
    public string TypeName { get; set; }
    
    public string PortName { get; set; }
    
    public int? PortSpeed { get; set; }
    
    public string SerialNo { get; set; }
    
    public string TerminalId { get; set; }
    
    public string AcceptorId { get; set; }
    
    public string ServerIp { get; set; }
    
    public string PosIp { get; set; }
    
    public string PosKey { get; set; }
    
    public bool IsActive { get; set; }
    
    public long? FloatingChequeSubsidiaryAccountCode { get; set; }
}
