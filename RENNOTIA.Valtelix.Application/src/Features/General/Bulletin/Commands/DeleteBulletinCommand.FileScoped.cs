/*
 * Deletes a bulletin by code, then logs the deletion with the "Del" tag and the deleted code, and
 * returns true with the translated delete message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

public class DeleteBulletinCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Key of the bulletin to delete; DeleteBulletinValidator declares a rule requiring it to be
    /// greater than zero.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class DeleteBulletinCommandHandler : IRequestHandler<DeleteBulletinCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteBulletinCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteBulletinCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Deletion comes first, so a failing DeleteAsync throws before any log entry is written.
        await unitOfWork.BulletinRepository.DeleteAsync(request.Code);

        await unitOfWork.BulletinRepository.InsertLogAsync(_translate.GetValue("حذف اعلان"),
            "Del",
            request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.DeleteBulletinWasSuccessful
        };
    }
}
