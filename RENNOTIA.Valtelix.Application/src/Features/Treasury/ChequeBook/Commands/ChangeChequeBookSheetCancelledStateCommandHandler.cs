/*
 * Marks a single cheque sheet as cancelled, or removes that mark. The handler loads the cheque
 * book to take its name and builds a cancelled-sheet record from the book code, cheque number,
 * current local time and the logged-in user's code. It then inserts or deletes that record
 * depending on IsCancelled and returns the matching translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands
{
    internal sealed class ChangeChequeBookSheetCancelledStateCommandHandler : IRequestHandler<ChangeChequeBookSheetCancelledStateCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;

        public ChangeChequeBookSheetCancelledStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(ChangeChequeBookSheetCancelledStateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The cheque book is loaded only so that its Name can be copied onto the
            // cancelled-sheet record.
            var chequeBook = await unitOfWork.ChequeBookRepository.GetAsync(request.ChequeBookCode);

            // Both branches use the same record. On the delete path the repository therefore also
            // receives a fresh timestamp and the current user's code.
            var cancelledSheet = new CancelledChequeBookSheet(request.ChequeBookCode, request.ChequeNumber, DateTime.Now, _tokenHelper.LoginInfo.UserCode, chequeBook.Name);

            if (request.IsCancelled)
            {
                await unitOfWork.ChequeBookRepository.InsertCancelledChequeBookSheetAsync(cancelledSheet);
                return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ابطال برگه چک با موفقیت انجام شد") };
            }
            else
            {
                await unitOfWork.ChequeBookRepository.DeleteCancelledChequeBookSheetAsync(cancelledSheet);
                return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("برگشت از ابطال برگه چک با موفقیت انجام شد") };
            }
        }
    }
}
