/*
 * Defines two query shapes that carry the same order filters: a paged list request returning
 * AllOrderDto rows and a summary request. It also defines the handler for the summary. That
 * handler reads OrderingRepository from the current unit of work and forwards every filter,
 * together with Filter, Sort and PageNo, to GetAllSummeryAsync. It returns the single
 * AllOrderSummeryDto as Data without further processing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    /// <summary>
    /// Its filter properties mirror GetAllMelroriaOrderSummeryQuery one for one, so a filter added
    /// here needs adding there too for the list and the summary to agree.
    /// </summary>
    public class GetAllMelroriaOrderQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<AllOrderDto>>>
    {       
        public DateTime? Date { get; set; }

        public DateTime? FromDate { get; set; }
        public string? FromHour { get; set; }
        public DateTime? ToDate { get; set; }
        public string? ToHour { get; set; }
        public bool? IsCanceled { get; set; }
        public long? CorrespondentCode { get; set; }
        public long? CreatorUserCode { get; set; }
        public int? AccState { get; set; }
    }

    /// <summary>
    /// Takes the same filters as GetAllMelroriaOrderQuery but returns a single summary DTO instead of
    /// a paged result set.
    /// </summary>
    public class GetAllMelroriaOrderSummeryQuery : FilterModel, IRequest<BaseCommandResponse<AllOrderSummeryDto>>
    {
        public DateTime? Date { get; set; }

        public DateTime? FromDate { get; set; }
        public string? FromHour { get; set; }
        public DateTime? ToDate { get; set; }
        public string? ToHour { get; set; }
        public bool? IsCanceled { get; set; }
        public long? CorrespondentCode { get; set; }
        public long? CreatorUserCode { get; set; }
        public int? AccState { get; set; }
    }

    public sealed class GetAllMelroriaOrderSummeryQueryHandler : IRequestHandler<GetAllMelroriaOrderSummeryQuery,
        BaseCommandResponse<AllOrderSummeryDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllMelroriaOrderSummeryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<AllOrderSummeryDto>> Handle(GetAllMelroriaOrderSummeryQuery request,
            CancellationToken cancellationToken)
        {
            // The arguments follow the repository's parameter order, not the order the properties
            // are declared in: CorrespondentCode, CreatorUserCode and AccState come first, then
            // the date range. Keep them aligned with GetAllSummeryAsync when adding a filter.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetAllSummeryAsync(request.CorrespondentCode,
                request.CreatorUserCode, request.AccState, request.Date, request.FromDate, request.FromHour, request.ToDate,
                request.ToHour, request.IsCanceled, request.Filter, request.Sort, request.PageNo);
        

            return new BaseCommandResponse<AllOrderSummeryDto>
            {
                Data = result
            };
        }
    }

}
