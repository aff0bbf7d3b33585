/*
 * MediatR request that names one invoice by serial and expects its tax information back as a
 * TaxInfoDto inside the command response type.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
  #region Request
 public sealed class GetTaxInfoQuery : IRequest<BaseCommandResponse<TaxInfoDto>>
  {
    public long InvoiceSerial { get; set; }
  }
#endregion
