/*
 * Loads one order by invoice serial and fills in its display-only fields. The handler first asks
 * the mediator for the shipping-cost key/value setting, because its ProductCode is passed to the
 * repository along with the serial and a fiscal year. If the repository returns an OrderingDto,
 * the handler sets the elapsed seconds since the order started and the local date and time strings
 * derived from its stored dates.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed class GetOrderingByInvoiceSerialQueryHandler : IRequestHandler<GetOrderingByInvoiceSerialQuery, BaseCommandResponse<OrderingDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;

    public GetOrderingByInvoiceSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _mediator = mediator;
    }



    public async Task<BaseCommandResponse<OrderingDto>> Handle(GetOrderingByInvoiceSerialQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Its Data is read without a null check when the repository is called below.
        var responseData = await _mediator.Send(new GetMelroriaShippingCostKeyValueQuery());
        // A FiscalYear of 0 means no year was given, so the logged-in user's current year is used.
        var fiscalYear = request.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;

        var result = await unitOfWork.OrderingRepository.GetByInvoiceSerialAsync(request.InvoiceSerial, fiscalYear, responseData.Data.ProductCode);

        if (result != null)
        {
            // Elapsed time since StartDate, rounded to whole seconds; for example, a start 90.6 s
            // ago gives 91. With no StartDate the value is 0.
            result.TotalSeconds = (result.StartDate != null
                ? Math.Round((DateTime.Now - result.StartDate!.Value).TotalSeconds, 0).ToLong(-1)
                : 0);
            result.RegTime = result.RegDate.GetTime();
            result.RegDateLocal = result.RegDate.GetSystemDate();
            result.StartDateLocal = result.StartDate?.GetSystemDate();
            result.EndDateLocal = result.EndDate?.GetSystemDate();
            result.DeliveryDateLocal = result.DeliveryDateTime?.GetSystemDate() ?? "";
            result.DeliveryTime = result.DeliveryDateTime?.GetTime() ?? "";
            // Reservation hours are filled only for reserve orders; otherwise they keep the values
            // that were loaded.
            if (result.IsReserve)
            {
                result.ReserveFromHour = result.StartDate?.GetTime();
                result.ReserveToHour = result.EndDate?.GetTime();
            }
        }

        return new BaseCommandResponse<OrderingDto>
        {
            Data = result
        };
    }
}
