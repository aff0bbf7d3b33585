/*
 * Deletes a sale model by its short code through the repository and answers true with a translated
 * message. The true reflects only that DeleteAsync finished without throwing; no count or result
 * from it is checked.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

public class DeleteSaleModelCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Key of the sale model to remove, the same short type the create handler returns.
    /// </summary>
    public short Code { get; set; }
}

internal sealed class DeleteSaleModelCommandHandler
                            : IRequestHandler<DeleteSaleModelCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteSaleModelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSaleModelCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // An exception from DeleteAsync propagates, so no response is built in that case.
        await unitOfWork.SaleModelRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("مدل فروش با موفقیت حذف شد")
        };
    }
}
