/*
 * Deletes a cheque book by its long code, records a log entry tagged "Del" with that code, and
 * returns a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class DeleteChequeBookCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteChequeBookCommandHandler : IRequestHandler<DeleteChequeBookCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteChequeBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteChequeBookCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No entity exists in this handler, so the log below uses request.Code. The log is written
        // only if DeleteAsync completes without throwing.
        await unitOfWork.ChequeBookRepository.DeleteAsync(request.Code);

        await unitOfWork.ChequeBookRepository
            .InsertLogAsync(_translate.GetValue("حذف دسته چک"), "Del", request.Code.ToString());

        // Data is true once both the delete and the log call have finished.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("عملیات حذف دسته چک با موفقیت انجام شد")
        };
    }
}
