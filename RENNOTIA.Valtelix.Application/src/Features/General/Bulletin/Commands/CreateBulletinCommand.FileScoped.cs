/*
 * Creates a bulletin: builds the entity from the inherited BulletinParamDto fields, inserts it,
 * then writes a log entry tagged "Ins" with the new code. It returns that code with the translated
 * insert message. Both repository calls use the same unit of work obtained at the start.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

public class CreateBulletinCommand : BulletinParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateBulletinCommandHandler : IRequestHandler<CreateBulletinCommand,
    BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateBulletinCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateBulletinCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Positional arguments must follow the Bulletin constructor's parameter order; no code is
        // passed, in contrast to the update handler.
        var entity = new Domain.Entities.General.Bulletin(request.Name, request.Body, request.FromDateLocal,
            request.FromTime, request.ToDateLocal, request.ToTime, request.IsActive, request.Link, request.PicThumb,
            request.FileName, request.IsModal);


        await unitOfWork.BulletinRepository.InsertAsync(entity);

        // The log is written after the insert because it records entity.Code, which is read only
        // once InsertAsync has completed.
        await unitOfWork.BulletinRepository.InsertLogAsync(_translate.GetValue("ایجاد اعلان"),
            "Ins",
            entity.Code.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.InsertBulletinWasSuccessful
        };
    }
}
