/*
 * Handles the command that edits an existing production request. It rebuilds a Request entity from
 * the incoming fields plus the target Code, passes it to the repository's UpdateAsync, logs an
 * "Edit" entry keyed by that Code, and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;


public class UpdateRequestCommand : RequestParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the request to overwrite; it is passed as the entity's final constructor argument
    /// and used as the log key.
    /// </summary>
    public long Code { get; set; }
}


internal sealed partial class UpdateRequestCommandHandler : IRequestHandler<UpdateRequestCommand, BaseCommandResponse<bool>>
{

    public async Task<BaseCommandResponse<bool>> Handle(UpdateRequestCommand request, CancellationToken cancellationToken)
    {


            var unitOfWork =  unitOfWorkContext.GetUnitOfWork();

            // The argument order matches the create handler, except that null takes the place of
            // the registration date and request.Code is appended.
            var entity = new Domain.Entities.Production.Request(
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
            , null
            , request.Code);

            await unitOfWork.RequestRepository.UpdateAsync(entity);

            // The log key is taken from the command rather than the entity, so it is the Code the
            // caller sent.
            await unitOfWork.RequestRepository.InsertLogAsync(translate.GetValue("ویرایش درخواست تولید"), "Edit", request.Code.ToString());

            // The handler checks no result from UpdateAsync, so Data is true whenever execution
            // gets this far.
            return new BaseCommandResponse<bool>() { Data = true, Message = translate.GetValue("درخواست تولید با موفقیت ویرایش شد") };
        
    }
}
