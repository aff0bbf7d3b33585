using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using System;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#endregion
#region Handler
internal sealed partial class GetUnSentInvoiceInfoQueryHandler : IRequestHandler<GetUnSentInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;

    private readonly ITokenHelper tokenHelper;

    private readonly IMediator _mediator;
}
#endregion
