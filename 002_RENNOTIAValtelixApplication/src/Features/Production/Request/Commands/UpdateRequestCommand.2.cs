using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;

public class UpdateRequestCommand : RequestParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateRequestCommandHandler : IRequestHandler<UpdateRequestCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public UpdateRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateRequestCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // RegDate is passed as null, so an update does not carry a registration date.
        var entity = new Domain.Entities.Production.Request("", request.ProductCode, request.ProductPropertyCode, request.UnitCode, request.CorrespondentCode, request.Qty, request.Summary
            , request.TrackingCode, request.TrackingDate, request.RequiredDate, null, request.Code);
        await unitOfWork.RequestRepository.UpdateAsync(entity);

        // ثبت لاگ ویرایش درخواست تولید
        await unitOfWork.RequestRepository.InsertLogAsync(
            translate.GetValue("ویرایش درخواست تولید"),
            "Edit",
            request.Code.ToString()
        );

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("درخواست تولید با موفقیت ویرایش شد")
        };
    }
}
