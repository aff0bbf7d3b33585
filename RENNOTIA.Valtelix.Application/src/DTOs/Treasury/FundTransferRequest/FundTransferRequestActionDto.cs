/*
 * Holds one settable decimal, BaseAmount, which is zero until it is assigned.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;

public class FundTransferRequestActionDto
{
    public decimal BaseAmount { get; set; }
}
