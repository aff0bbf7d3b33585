/*
 * Defines a MediatR request that carries a factor's serial, its fiscal year and a set of
 * installment parameters. Its handler answers with a BaseCommandResponse<bool> indicating the
 * outcome of the update.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands
{
    public class UpdateInstallmentCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long FactorSerial { get; set; }
        public short FiscalYear { get; set; }
        public IEnumerable<InstallmentParamDto> Installments { get; set; }
    }
}
