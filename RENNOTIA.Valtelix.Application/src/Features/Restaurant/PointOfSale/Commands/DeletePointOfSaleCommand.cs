/*
 * Deletes a point of sale by its short code through a MediatR handler. It then records a "Del" log
 * entry for that code and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands;
public class DeletePointOfSaleCommand : IRequest<BaseCommandResponse<bool>>
{
    #region props

    public short Code { get; set; }


    #endregion
}
internal sealed class DeletePointOfSaleCommandHandler : IRequestHandler<DeletePointOfSaleCommand, BaseCommandResponse<bool>>
{
    #region constructors

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeletePointOfSaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region methods

    public async Task<BaseCommandResponse<bool>> Handle(DeletePointOfSaleCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The request code is used as given; nothing here checks that it exists first, so the
        // outcome for an unknown code depends on DeleteAsync.
        await unitOfWork.PointOfSaleRepository.DeleteAsync(request.Code);
        await unitOfWork.PointOfSaleRepository.InsertLogAsync(_translate.GetValue("حذف مرکز فروش"), "Del", request.Code.ToString());
        // Data is true whenever both awaited calls return; this handler never sets it to false.
        return new()
        {
            Data = true,
            Message = _translate.GetValue("مرکز فروش با موفقیت حذف شد")
        };
    }
    #endregion

}
