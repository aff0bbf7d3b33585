/*
 * Request for marking a set of invoices' orderings as confirmed or not, with a flag for store
 * auto-printing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class ConfirmOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
	public IEnumerable<long> InvoiceSerials { get; set; }
	public bool IsConfirmed { get; set; }
	public bool IsStoreAutoPrint { get; set; }
}
