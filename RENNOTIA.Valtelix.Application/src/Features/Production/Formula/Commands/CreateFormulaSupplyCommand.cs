/*
 * Adds one consumed-material row to an existing formula and returns the new detail's Code. The
 * param DTO is mapped into a FormulaDetail tied to request.Serial and inserted with
 * InsertDetailAsync. The insert is then logged as "Edit" under the parent formula's serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class CreateFormulaSupplyCommand : IRequest<BaseCommandResponse<long>> {
    #region Properties

    public long Serial { get; set; }
    public FormulaSupplyParamDto Detail { get; set; }

    #endregion
}

internal sealed class CreateFormulaSupplyCommandHandler
    : IRequestHandler<CreateFormulaSupplyCommand, BaseCommandResponse<long>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region Constructors

    public CreateFormulaSupplyCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                             ITranslate translate) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(CreateFormulaSupplyCommand request,
                                                        CancellationToken cancellationToken) {
        var uof = _unitOfWorkContext.GetUnitOfWork();
        // The serial comes first here, whereas FormulaCost takes it after the cost fields. The
        // arguments are positional, so swapping two same-typed values, such as the product and
        // property codes, would still compile. The trailing 1, false and null are fixed for every
        // supply this handler creates.
        var entity = new FormulaDetail(request.Serial, request.Detail.ProductCode,
                                       request.Detail.ProductPropertyCode,
                                       request.Detail.Qty, request.Detail.UnitCode,
                                       request.Detail.Summary, request.Detail.Price,
                                       request.Detail.StoreCode, 1, false, null);

        await uof.FormulaRepository.InsertDetailAsync(entity);
        await uof.FormulaRepository.InsertLogAsync(
            _translate.GetValue("ایجاد مواد مصرفی فرمول جدید"), "Edit",
            request.Serial.ToString());

        // Data is entity.Code after InsertDetailAsync, while the log above uses the parent
        // formula's serial.
        return new BaseCommandResponse<long> {
                                                 Data = entity.Code,
                                                 Message =
                                                     _translate.GetValue(
                                                         "مواد مصرفی فرمول با موفقیت ایجاد شد")
                                             };
    }

    #endregion
}
