/*
 * Defines the order summary query and its handler. The handler passes the same filters, in the
 * same order, as the all-orders list to the ordering repository's GetAllSummeryAsync, and returns
 * the single AllOrderSummeryDto it gets back. No token, sale model check or date conversion is
 * involved, so the summary depends on the repository alone.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Filters for the order summary. The fields match GetAllMelroriaOrderQuery, so a list and its
/// summary can be asked for with the same values.
/// </summary>
public class GetAllMelroriaOrderSummeryQuery : FilterModel, IRequest<BaseCommandResponse<AllOrderSummeryDto>>
{
    public DateTime?                          Date               { get; set; }
    public DateTime?                          FromDate           { get; set; }
    public string?                            FromHour           { get; set; }
    public DateTime?                          ToDate             { get; set; }
    public string?                            ToHour             { get; set; }
    public bool?                              IsCanceled         { get; set; }
    public long?                              CorrespondentCode  { get; set; }
    public long?                              CreatorUserCode    { get; set; }
    public int?                               AccState           { get; set; }
}

/// <summary>
/// Sort and PageNo are passed along even though the result is one summary object rather than a
/// page. Whether they affect the figures is decided by GetAllSummeryAsync.
/// </summary>
public sealed class GetAllMelroriaOrderSummeryQueryHandler : IRequestHandler<GetAllMelroriaOrderSummeryQuery, BaseCommandResponse<AllOrderSummeryDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllMelroriaOrderSummeryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<AllOrderSummeryDto>> Handle(GetAllMelroriaOrderSummeryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The argument order mirrors GetAllAsync in the list handler: correspondent, creator and
        // account state come before the dates. A change to one call needs the same change in the
        // other, or list and summary will be filtered differently.
        var resultSet = await unitOfWork.OrderingRepository.
                                         GetAllSummeryAsync(request.CorrespondentCode,
                                                            request.CreatorUserCode,
                                                            request.AccState, 
                                                            request.Date,
                                                            request.FromDate, request.FromHour,
                                                            request.ToDate, request.ToHour,
                                                            request.IsCanceled,
                                                            request.Filter,
                                                            request.Sort, request.PageNo);

        return new BaseCommandResponse<AllOrderSummeryDto> { Data = resultSet };
    }
}
