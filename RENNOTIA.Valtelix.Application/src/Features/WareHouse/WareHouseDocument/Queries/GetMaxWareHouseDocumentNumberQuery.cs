/*
 * Looks up the highest warehouse document number already used for one document type in the
 * logged-in user's current fiscal year. The handler takes the year from the login token, fetches
 * the TaxCodeing setting through the mediator, and hands both with the type code to the
 * repository, wrapping the result in a response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

/// <summary>
/// The request carries only a single document type code and expects a long back.
/// </summary>
public class GetMaxWareHouseDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
    public int DocumentTypeCode { get; set; }
}


internal sealed class GetMaxWareHouseDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator) : IRequestHandler<GetMaxWareHouseDocumentNumberQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<long>> Handle(GetMaxWareHouseDocumentNumberQuery request, CancellationToken cancellationToken)
    {
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // TaxCodeing 2 numbers documents by the tax payers' method, as the document's own creation does.
        var taxCodeing = (await _mediator.Send(new GetKeyValueQuery { Key = "TaxCodeing" }, cancellationToken)).Data.ToInt(-1);

        // Only a TaxCodeing value of exactly 2 sets the tax-payer numbering flag; any other value,
        // including -1, passes false.
        var number = await _unitOfWorkContext.GetUnitOfWork().WareHouseDocumentRepository.GetMaxNumberAsync(request.DocumentTypeCode, fiscalYear, taxCodeing == 2);

        // Only Data is set, and it carries the repository's number unchanged.
        return new BaseCommandResponse<long>()
        {
            Data = number
        };
    }
}
