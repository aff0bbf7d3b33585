/*
 * Request to set the cancelled flag of one cheque sheet, identified by its cheque book code and
 * cheque number, answered with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands
{
    public class ChangeChequeBookSheetCancelledStateCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long ChequeBookCode { get; set; }
        
        public long ChequeNumber { get; set; }
        
        public bool IsCancelled { get; set; }
    }
}
