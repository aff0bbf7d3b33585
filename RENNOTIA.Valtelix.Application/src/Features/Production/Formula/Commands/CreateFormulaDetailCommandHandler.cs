/*
 * Handles CreateFormulaSupplyCommand, which adds one supply line to a formula. A FormulaDetail is
 * built from the request's Detail and the formula serial, inserted, and logged as an "Edit" of
 * that formula. The response carries the new line's Code rather than the formula serial, together
 * with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class CreateFormulaDetailCommandHandler : IRequestHandler<CreateFormulaSupplyCommand, BaseCommandResponse<long>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public CreateFormulaDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion


    public async Task<BaseCommandResponse<long>> Handle(CreateFormulaSupplyCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The argument order differs from the DTO: serial first, then product, property, quantity,
        // unit and summary, with price and store last.
        var entity = new FormulaDetail(request.Serial, request.Detail.ProductCode, request.Detail.ProductPropertyCode, request.Detail.Qty, request.Detail.UnitCode, request.Detail.Summary,
            request.Detail.Price, request.Detail.StoreCode);
        await unitOfWork.FormulaRepository.InsertDetailAsync(entity);

        // The log is keyed by the parent formula's serial, so the entry shows up in that formula's
        // history rather than under the line code.
        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد مواد مصرفی فرمول جدید"), "Edit", request.Serial!.ToString());

        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("مواد مصرفی فرمول با موفقیت ایجاد شد") };
    }
}
