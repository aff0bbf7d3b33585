/*
 * Looks up the user code recorded against an order's invoice and returns it in a response. The
 * handler takes the current unit of work, asks the ordering repository by invoice serial and
 * fiscal year, and puts the repository's value into Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetOrderOwnerCodeQuery : IRequest<BaseCommandResponse<long>>
    {
        public long InvoiceSerial { get; set; }
        public short FiscalYear { get; set; }
    }
    internal sealed class GetOrderOwnerCodeQueryHandler : IRequestHandler<GetOrderOwnerCodeQuery, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetOrderOwnerCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<long>> Handle(GetOrderOwnerCodeQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The fiscal year is passed as given. Unlike the invoice queries, a year of 0 is not
            // replaced with the logged-in user's current year.
            var result = await unitOfWork.OrderingRepository.GetInsertedUser(request.InvoiceSerial, request.FiscalYear);
            return new BaseCommandResponse<long>
            {
                Data = result,
            };
        }
    }
}
