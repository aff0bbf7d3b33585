/*
 * Deletes a Capitalist record by code, logs the deletion under the action tag Del, and returns
 * true with a translated message. The handler makes no checks of its own; the linked-document
 * check is in DeleteCapitalistValidator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class DeleteCapitalistCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteCapitalistCommandHandler : IRequestHandler<DeleteCapitalistCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteCapitalistCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalistCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // If DeleteAsync throws, neither the log call nor the true result is reached.
        await unitOfWork.CapitalistRepository.DeleteAsync(request.Code);
        await unitOfWork.CapitalistRepository.InsertLogAsync(_translate.GetValue("حذف تنخواه دار"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue($"تنخواه دار با موفقیت حذف شد")
        };
    }
}
