/*
 * Updates a formula's header fields. The command adds Serial to the fields it inherits from
 * FormulaParamDto. The handler builds a new Formula entity from those fields, passes it to
 * FormulaRepository.UpdateAsync and then writes an Edit log entry keyed by the serial.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class UpdateFormulaCommand : FormulaParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}

internal sealed class UpdateFormulaCommandHandler : IRequestHandler<UpdateFormulaCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateFormulaCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateFormulaCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is built fresh rather than loaded, so every value sent to UpdateAsync,
        // Version included, comes straight from the request; Serial is what ties the entity to the
        // existing formula.
        var entity = new Domain.Entities.Production.FormulaAggregate.Formula(request.Name, request.ProductCode, request.ProductPropertyCode, request.UnitCode, request.StoreCode, request.Version, request.Summary, serial: request.Serial);

        await unitOfWork.FormulaRepository.UpdateAsync(entity);

        // The log is written after the update, so it records only an update call that did not
        // throw.
        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ویرایش فرمول"), "Edit", request.Serial.ToString());

        response.Data = true;
        response.Message = _translate.GetValue("فرمول با موفقیت ویرایش شد");

        return response;
    }
}
