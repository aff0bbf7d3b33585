/*
 * Edits a detail account group's names. The handler builds an entity from the request's Code and
 * names and saves it through the repository. It then writes an "Edit" log entry keyed by the code
 * and reads the group back for the reply.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;

public class UpdateDetailAccountGroupCommand : IRequest<BaseCommandResponse<DetailAccountGroupDto>>
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string LatinName { get; set; }
}

internal sealed class UpdateDetailAccountGroupCommandHandler : IRequestHandler<UpdateDetailAccountGroupCommand, BaseCommandResponse<DetailAccountGroupDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateDetailAccountGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<DetailAccountGroupDto>> Handle(UpdateDetailAccountGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is constructed from the request's Code, Name and LatinName rather than loaded
        // from storage first.
        var entity = new Domain.Entities.Accounting.DetailAccountGroup(request.Code, request.Name, request.LatinName);

        await unitOfWork.DetailAccountGroupRepository.UpdateAsync(entity);

        await unitOfWork.DetailAccountGroupRepository.InsertLogAsync(_translate.GetValue("ویرایش حساب گروه تفصیل"), "Edit", entity.Code.ToString());

        // Reading back after the update and the log entry means the returned DTO comes from the
        // repository instead of echoing the request.
        var result = await unitOfWork.DetailAccountGroupRepository.GetAsync(entity.Code);

        // The success message puts the request's Name into the {0} slot of the translated
        // template.
        return new BaseCommandResponse<DetailAccountGroupDto> { Data = result, Message = string.Format(_translate.GetValue("گروه تفصیل {0} با موفقیت ویرایش شد"), request.Name) };
    }
}
