/*
 * Defines the all-orders list query and its handler. The handler passes the correspondent,
 * creator, account state, date and date-hour range, cancel flag and FilterModel paging fields
 * straight to the ordering repository's GetAllAsync, then wraps the returned page in a response.
 * Unlike the delivery, hall and takeaway lists, it reads no user token, checks no sale model and
 * converts no dates on the result. What the repository returns is what the caller gets.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Each filter is nullable and reaches the repository as null when left unset. Date sits beside
/// FromDate and ToDate, and how the three combine is decided inside GetAllAsync rather than here.
/// </summary>
public class GetAllMelroriaOrderQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<AllOrderDto>>>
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
/// One page of all orders matching the filters, with the same filters as the summary query.
/// </summary>
public sealed class GetAllMelroriaOrderQueryHandler : IRequestHandler<GetAllMelroriaOrderQuery, BaseCommandResponse<ResultSet<AllOrderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllMelroriaOrderQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<AllOrderDto>>> Handle(GetAllMelroriaOrderQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The repository takes the correspondent, creator and account state before the dates.
        var resultSet = await unitOfWork.OrderingRepository.GetAllAsync(request.CorrespondentCode,
                                                                        request.CreatorUserCode,
                                                                        request.AccState,
                                                                        request.Date,
                                                                        request.FromDate, request.FromHour,
                                                                        request.ToDate, request.ToHour,
                                                                        request.IsCanceled,
                                                                        request.Filter,
                                                                        request.Sort, request.PageNo);

        // There is no null or empty check, so whatever GetAllAsync returns becomes Data as it is.
        return new BaseCommandResponse<ResultSet<AllOrderDto>> { Data = resultSet };
    }
}
