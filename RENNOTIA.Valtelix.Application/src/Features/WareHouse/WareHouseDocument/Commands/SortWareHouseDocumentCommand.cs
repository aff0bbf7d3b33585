/*
 * Sorts warehouse document numbers. The command carries StartNumber, FromDate and
 * DocumentTypeCodes, inherited from SortedWareHouseDocumentParamDto. The handler hands all three
 * to the document repository's SortNumbers and then reports true with a translated message. No
 * validator is declared in this file, and the cancellation token is not passed to SortNumbers.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

public class SortWareHouseDocumentCommand : SortedWareHouseDocumentParamDto, IRequest<BaseCommandResponse<bool>>
{

}


internal sealed class SortWareHouseDocumentCommandHandler : IRequestHandler<SortWareHouseDocumentCommand, BaseCommandResponse<bool>>
{

    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SortWareHouseDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion


    public async Task<BaseCommandResponse<bool>> Handle(SortWareHouseDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Data is true whenever SortNumbers returns without throwing. The handler reads no result
        // from it, so it cannot report how many documents were affected.
        await unitOfWork.WareHouseDocumentRepository.SortNumbers(
            request.StartNumber, 
            request.FromDate, 
            request.DocumentTypeCodes);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("مرتب سازی اسناد با موفقیت انجام شد"),
        };
    }
}
