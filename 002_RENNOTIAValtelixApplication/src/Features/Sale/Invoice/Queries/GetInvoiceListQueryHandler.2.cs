using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#region Request
#endregion
#region Handler
internal sealed partial class GetInvoiceListQueryHandler : IRequestHandler<GetInvoiceListQuery,
    BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;

    private readonly ITokenHelper tokenHelper;
}
#endregion
