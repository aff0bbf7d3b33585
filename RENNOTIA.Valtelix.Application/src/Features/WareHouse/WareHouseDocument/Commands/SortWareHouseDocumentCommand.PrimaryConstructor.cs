/*
 * Renumbers warehouse documents. StartNumber, FromDate and DocumentTypeCodes go to the
 * repository's SortNumbers, which does the numbering. The handler then reports true with a
 * translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

public class SortWareHouseDocumentCommand : SortedWareHouseDocumentParamDto,
	IRequest<BaseCommandResponse<bool>>;

internal sealed class SortWareHouseDocumentCommandHandler(
	IUnitOfWorkContext unitOfWorkContext,
	ITranslate translate)
	: IRequestHandler<SortWareHouseDocumentCommand, BaseCommandResponse<bool>>
{
	public async Task<BaseCommandResponse<bool>> Handle(SortWareHouseDocumentCommand request,
		CancellationToken cancellationToken)
	{
		await unitOfWorkContext.GetUnitOfWork().WareHouseDocumentRepository.SortNumbers(
			request.StartNumber,
			request.FromDate,
			request.DocumentTypeCodes);

		// Data is true whenever SortNumbers completes without throwing.
		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = translate.GetValue("مرتب سازی اسناد با موفقیت انجام شد")
		};
	}
}
