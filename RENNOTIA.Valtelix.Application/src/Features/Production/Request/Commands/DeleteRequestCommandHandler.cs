/*
 * Deletes a production request. It gets the current unit of work, asks its request repository to
 * delete the row with the command's code, and replies with true and a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;

internal sealed partial class DeleteRequestCommandHandler : IRequestHandler<DeleteRequestCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public DeleteRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteRequestCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // No log entry is written here, unlike create and update, and the reply is true whenever
        // the call returns.
        await unitOfWork.RequestRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("درخواست تولید با موفقیت حذف شد")
        };
    }
}
