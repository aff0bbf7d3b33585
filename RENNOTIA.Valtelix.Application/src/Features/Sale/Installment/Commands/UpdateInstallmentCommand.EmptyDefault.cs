/*
 * Defines a MediatR request with a bool response that carries installment parameters for one
 * invoice, named by FactorSerial and FiscalYear. Installments starts empty, not null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class UpdateInstallmentCommand :
    IRequest<BaseCommandResponse<bool>>
{
    public long FactorSerial { get; set; }
    public short FiscalYear { get; set; }

    public IEnumerable<InstallmentParamDto> Installments { get; set; } = [];
}
