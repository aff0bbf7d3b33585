/*
 * Updates a capitalist type. The command carries the fields of CapitalistTypeParamDto plus a Code.
 * The handler builds a new CapitalistType entity from the name and code and passes it to the
 * repository's UpdateAsync through the unit of work. It returns a translated success message with
 * Data set to true. UpdateCapitalistTypeCommandValidator holds the checks on the code.
 */
using System;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using CapitalistTypeEntity = RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistType;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;
public class UpdateCapitalistTypeCommand:CapitalistTypeParamDto,IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
internal sealed class UpdateCapitalistTypeCommandHandler : IRequestHandler<UpdateCapitalistTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateCapitalistTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCapitalistTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The entity is built fresh rather than loaded, so the repository receives only the name
        // and code.
        var capitalistType = new CapitalistTypeEntity(request.Name, request.Code);
        await unitOfWork.CapitalistTypeRepository.UpdateAsync(capitalistType);
        // Data is true whenever UpdateAsync completes without throwing, since its outcome is not
        // inspected.
        return new BaseCommandResponse<bool>()
        {
            Message = _translate.GetValue("نوع تنخواه دار با موفقیت ویرایش شد"),
            Data = true
        };
    }
}
