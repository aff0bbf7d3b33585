/*
 * Request that carries a fiscal year plus a from date and a to date, both as strings, and expects
 * a success flag back.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

public class ConfirmDocCommercialBookCommand : IRequest<BaseCommandResponse<bool>>
{
	public int FiscalYear { get; set; }

	public string FromDate { get; set; }

	public string ToDate { get; set; }
}
