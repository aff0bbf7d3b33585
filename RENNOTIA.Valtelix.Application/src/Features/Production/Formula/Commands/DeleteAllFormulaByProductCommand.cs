/*
 * Deletes every formula listed for a product and optional property. It sends one
 * DeleteFormulaCommand per serial through MediatR, so each removal follows the single-formula
 * delete path.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class DeleteAllFormulaByProductCommand : IRequest<BaseCommandResponse<bool>> {
    #region Properties

    public long ProductCode { get; set; }
    /// <summary>
    /// Nullable, and forwarded unchanged to GetAllAsync, which decides how a null property filters.
    /// </summary>
    public long? ProductPropertyCode { get; set; }

    #endregion
}

internal sealed class DeleteAllFormulaByProductCommandHandler
    : IRequestHandler<DeleteAllFormulaByProductCommand, BaseCommandResponse<bool>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion

    #region Constructors

    public DeleteAllFormulaByProductCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                   ITranslate translate,
                                                   IMediator mediator) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<bool>> Handle(DeleteAllFormulaByProductCommand request,
                                                        CancellationToken cancellationToken) {
        var uof = _unitOfWorkContext.GetUnitOfWork();
        // The two null arguments and the trailing -1 are the same on every call; only the product
        // and property vary per request.
        var list = (await uof.FormulaRepository.GetAllAsync(request.ProductCode,
                                                            request.ProductPropertyCode,
                                                            null, null, -1)).Result;
        // Deletes run one at a time, each awaited before the next, and their responses are not
        // inspected. Data is true with the success message once the loop ends, including when no
        // formula matched and nothing was sent.
        foreach (var item in list) {
            await _mediator.Send(new DeleteFormulaCommand {Serial = item.Serial});
        }

        return new BaseCommandResponse<bool> {
                                                 Data = true,
                                                 Message = _translate.GetValue(
                                                     "حذف فرمول با موفقیت انجام شد")
                                             };
    }

    #endregion
}
