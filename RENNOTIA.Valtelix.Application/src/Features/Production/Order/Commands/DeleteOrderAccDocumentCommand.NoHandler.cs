/*
 * Request naming the orders whose accounting documents should be deleted; only the serials are
 * carried.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
public class DeleteOrderAccDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Order serials; orders without an accounting document number are skipped by the handler.
    /// </summary>
    public IEnumerable<long> Serials { get; set; }
}
