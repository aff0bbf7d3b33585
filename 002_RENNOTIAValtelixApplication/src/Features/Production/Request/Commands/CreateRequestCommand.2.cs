using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;

/// <summary>
/// Code is declared here but never passed to the entity; RegDate is optional and passed through as
/// given.
/// </summary>
public class CreateRequestCommand : RequestParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }

    public DateTime? RegDate { get; set; }
}

internal sealed class CreateRequestCommandHandler : IRequestHandler<CreateRequestCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public CreateRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateRequestCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The first argument is an empty string on both create and update.
        var entity = new Domain.Entities.Production.Request("", request.ProductCode, request.ProductPropertyCode, request.UnitCode, request.CorrespondentCode, request.Qty, request.Summary
            , request.TrackingCode, request.TrackingDate, request.RequiredDate, request.RegDate);
        await unitOfWork.RequestRepository.InsertAsync(entity);

        // ثبت لاگ ایجاد درخواست تولید
        await unitOfWork.RequestRepository.InsertLogAsync(
            translate.GetValue("ایجاد درخواست تولید جدید"),
            "Ins",
            entity.Code.ToString()
        );

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = translate.GetValue("درخواست تولید با موفقیت ثبت شد")
        };
    }
}
