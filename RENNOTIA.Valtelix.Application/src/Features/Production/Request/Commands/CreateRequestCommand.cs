/*
 * Handles the command that creates a production request. It copies the command's inherited request
 * fields and its RegDate into a new Request domain entity and inserts it through the request
 * repository. It then writes an "Ins" log entry keyed by the entity's Code and returns that Code
 * with a translated success message. The repository comes from the unit of work that the context
 * supplies for this call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;
public class CreateRequestCommand : RequestParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }
    /// <summary>
    /// Passed to the entity as its last constructor argument, so the create path can set a
    /// registration date; it may be null.
    /// </summary>
    public DateTime? RegDate { get; set; }

}

internal sealed partial class CreateRequestCommandHandler : IRequestHandler<CreateRequestCommand, BaseCommandResponse<long>>
{

    public async Task<BaseCommandResponse<long>> Handle(CreateRequestCommand request, CancellationToken cancellationToken)
    {



            var unitOfWork =  unitOfWorkContext.GetUnitOfWork();

            var entity = new Domain.Entities.Production.Request
            (
                ""
                , request.ProductCode
                , request.ProductPropertyCode
                , request.UnitCode
            , request.CorrespondentCode
            , request.Qty
            , request.Summary
            , request.TrackingCode
            , request.TrackingDate
            , request.RequiredDate
            , request.RegDate
            );
            // The log entry and the response both read entity.Code after this insert, so they see
            // whatever value the entity holds once InsertAsync has finished.
            await unitOfWork.RequestRepository.InsertAsync(entity);

            await unitOfWork.RequestRepository.InsertLogAsync(translate.GetValue("ایجاد درخواست تولید جدید"), "Ins", entity.Code.ToString());

            // Data is the new request's Code; nothing from the insert is checked, so this response
            // is returned whenever the two awaits complete.
            return new BaseCommandResponse<long>() { Data = entity.Code, Message = translate.GetValue("درخواست تولید با موفقیت ثبت شد") };
        
    }
}
