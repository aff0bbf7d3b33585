/*
 * Adds one direct-cost row to an existing formula identified by Serial, logs it against that
 * formula, and returns the new row's Code. The log uses type "Edit" with the parent formula's
 * serial, so cost additions are listed under the formula they belong to.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class CreateFormulaCostCommand : IRequest<BaseCommandResponse<long>> {
    #region Properties

    public long Serial { get; set; }
    public FormulaCostParamDto Cost { get; set; }

    #endregion
}

internal sealed class CreateFormulaCostCommandHandler
    : IRequestHandler<CreateFormulaCostCommand, BaseCommandResponse<long>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region Constructors

    public CreateFormulaCostCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                           ITranslate translate) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(CreateFormulaCostCommand request,
                                                        CancellationToken cancellationToken) {
        var uof = _unitOfWorkContext.GetUnitOfWork();
        // Amount is turned into a string with ToString before it reaches FormulaCost. A request
        // whose Cost is null throws here on member access. The trailing null argument is the same
        // for every cost this handler creates.
        var entity = new FormulaCost(request.Cost.CostTypeCode, request.Cost.Amount.ToString(),
                                     request.Cost.Summary, request.Serial, null);

        await uof.FormulaRepository.InsertCostAsync(entity);
        await uof.FormulaRepository.InsertLogAsync(
            _translate.GetValue("ایجاد هزینه مستقیم فرمول"), "Edit",
            request.Serial.ToString());

        // Data is entity.Code read after InsertCostAsync, not the formula serial passed in.
        return new BaseCommandResponse<long> {
                                                 Data = entity.Code,
                                                 Message =
                                                     _translate.GetValue(
                                                         "هزینه مستقیم فرمول با موفقیت ایجاد شد")
                                             };
    }

    #endregion
}
