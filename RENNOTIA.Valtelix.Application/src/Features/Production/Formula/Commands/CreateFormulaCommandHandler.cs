/*
 * Builds a Formula domain entity from the command, inserts it, and writes an "Ins" log entry keyed
 * by the entity's serial. It returns that serial with a translated message.
 * CopyFormulaCommandHandler reaches this handler through MediatR and uses Data as the new
 * formula's serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class CreateFormulaCommandHandler
    : IRequestHandler<CreateFormulaCommand, BaseCommandResponse<long>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region Constructors

    public CreateFormulaCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                       ITranslate translate) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(CreateFormulaCommand request,
                                                        CancellationToken cancellationToken) {
        var uof = _unitOfWorkContext.GetUnitOfWork();
        // Arguments are positional, in the order the Formula constructor takes them.
        // request.Serial goes last, yet the value returned is whatever entity.Serial holds after
        // InsertAsync.
        var entity = new Domain.Entities.Production.FormulaAggregate.Formula(
            request.Name, request.ProductCode, request.ProductPropertyCode,
            request.UnitCode, request.StoreCode, request.Version,
            request.Summary, request.RegDate, request.Serial);

        await uof.FormulaRepository.InsertAsync(entity);
        // The log is written after the insert, so it records entity.Serial as read once the row is
        // stored.
        await uof.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد فرمول جدید"),
                                                   "Ins", entity.Serial.ToString());

        return new BaseCommandResponse<long> {
                                                 Data = entity.Serial,
                                                 Message =
                                                     _translate.GetValue("فرمول با موفقیت ایجاد شد")
                                             };
    }

    #endregion
}
