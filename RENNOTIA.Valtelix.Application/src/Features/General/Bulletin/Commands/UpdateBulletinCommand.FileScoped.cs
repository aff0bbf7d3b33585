/*
 * Updates a bulletin by building a full entity from the command, with its code as the last
 * argument, passing it to UpdateAsync, then logging the change with the "Edit" tag. The response
 * is true with the translated edit message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

public class UpdateBulletinCommand : BulletinParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Key of the bulletin to update; UpdateBulletinValidator requires it to be greater than zero
    /// and includes BulletinValidator for the other fields.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateBulletinCommandHandler : IRequestHandler<UpdateBulletinCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateBulletinCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateBulletinCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var bulletin = new Domain.Entities.General.Bulletin(request.Name, request.Body, request.FromDateLocal,
            request.FromTime, request.ToDateLocal, request.ToTime, request.IsActive, request.Link, request.PicThumb,
            request.FileName, request.IsModal, request.Code);

        await unitOfWork.BulletinRepository.UpdateAsync(bulletin);

        // Logging follows the update, so a failure in UpdateAsync leaves no "Edit" entry. Across
        // these handlers the log tags are "Ins", "Del" and "Edit".
        await unitOfWork.BulletinRepository.InsertLogAsync(_translate.GetValue("ویرایش اعلان"),
            "Edit",
            request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.EditBulletinWasSuccessful,
        };
    }
}
