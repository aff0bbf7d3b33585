/*
 * MediatR request that carries a list of invoice serials and expects a sequence of TaxHeader
 * objects back, wrapped in the project's command response type.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using System;
using System.Linq;
using static System.Math;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
  #region Request
 public class GetTaxPayersInvoiceQuery : IRequest<BaseCommandResponse<IEnumerable<TaxHeader>>>
  {
    public IEnumerable<long> InvoiceSerials { get; set; }
  }
#endregion
