/*
 * Carries a cheque book code, a cheque number and the cancelled flag to apply, as a MediatR
 * request whose response wraps a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class ChangeChequeBookSheetCancelledStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ChequeBookCode { get; set; }
    public long ChequeNumber { get; set; }
    public bool IsCancelled { get; set; }
}
