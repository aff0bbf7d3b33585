/*
 * Deletes every formula that the repository lists for a product code and an optional property
 * code. It sends one DeleteFormulaCommand per formula, so each formula goes through the same cost,
 * detail and header deletion and gets its own log entry. The response is true with the success
 * message whenever the loop completes, including when no formula matches.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class DeleteAllFormulaByProductCommandHandler : IRequestHandler<DeleteAllFormulaByProductCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion

    #region CTor

    public DeleteAllFormulaByProductCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(DeleteAllFormulaByProductCommand request,
        CancellationToken cancellationToken)
    {
        var items = (await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllAsync(request.ProductCode, request.ProductPropertyCode)).Result!;
        
        foreach (var item in items)
        {
            // The sends are awaited one after another, so if one throws, the loop stops and the
            // formulas handled before it stay deleted.
            await _mediator.Send(new DeleteFormulaCommand { Serial = item.Serial });
        }

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("حذف فرمول با موفقیت انجام شد") };
    }
}
