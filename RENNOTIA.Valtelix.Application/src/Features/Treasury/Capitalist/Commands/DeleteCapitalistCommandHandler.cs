/*
 * Deletes a capitalist by code through the unit of work's repository, then writes a "Del" log
 * entry with that code and returns true with a translated message. The check for linked documents
 * is done by DeleteCapitalistValidator, not by this handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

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

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.CapitalistRepository.DeleteAsync(request.Code);

        // The log entry is written only after DeleteAsync returns, so if the delete throws, no log
        // row is written.
        await unitOfWork.CapitalistRepository.InsertLogAsync(_translate.GetValue("حذف تنخواه دار"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("تنخواه دار با موفقیت حذف شد")
        };
    }
}
