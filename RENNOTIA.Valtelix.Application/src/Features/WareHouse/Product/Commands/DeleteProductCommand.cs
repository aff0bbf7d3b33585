/*
 * Deletes every product whose string id is listed, all through one unit of work. For each id it
 * looks up the numeric product code, removes the product image from the web root when the code is
 * nonzero, then deletes price-list rows, discount rows and the product record, and writes a log
 * entry keyed by the code. When the loop finishes, the response carries Data true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Mapster;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using Microsoft.AspNetCore.Hosting;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
public class DeleteProductCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// A null list makes the foreach in Handle throw. An empty list skips the loop and still
    /// returns success with the general message.
    /// </summary>
    public List<string> Ids { get; set; } = null!;
}
internal sealed class DeleteProductCommandHandler : IRequestHandler<DeleteProductCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    private readonly IWebHostEnvironment _webHostEnvironment;
    public DeleteProductCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
        _webHostEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteProductCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        foreach (var productId in request.Ids)
        {

            // Every later repository call takes this numeric code, not the string id. A code of 0
            // only skips the image step.
            var productCode = await unitOfWork.ProductRepository.GetProductCodeAsync(productId);
            if (productCode != 0)
            {
                try
                {
                    // The picture is named after the product id, as the writers name it; any
                    // failure to delete it is swallowed so the record deletion continues.
                    System.IO.File.Delete(System.IO.Path.Combine(_webHostEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, productId + ".jpg"));
                }
                catch { }
            }
            // The price-list and discount rows for the product are removed before the product
            // record itself.
            await unitOfWork.PriceListRepository.DeleteByProductAsync(productCode, null);
            await unitOfWork.DiscountRepository.DeleteByProductAsync(productCode);
            await unitOfWork.ProductRepository.DeleteAsync(productCode);
            await unitOfWork.ProductRepository.InsertLogAsync(_translate.GetValue("حذف کالا"), "Del", productCode.ToString());
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = request.Ids.Count == 1 ? string.Format(_translate.GetValue("کالا با شناسه {0} با موفقیت حذف شد"), request.Ids[0]) : _translate.GetValue("کالا با موفقیت حذف شد"),
        };
    }
}
