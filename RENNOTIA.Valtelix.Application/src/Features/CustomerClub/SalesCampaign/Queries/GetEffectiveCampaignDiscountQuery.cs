/*
 * Works out the campaign discount summary for a customer's purchase. Purchase info is read from
 * the ordering repository by customer code, with SerialFactor and FiscalYear optional. That info
 * seeds a DiscountContext. The context is then passed with the campaigns and the target prices to
 * IDiscountEnginCalculator, which produces the result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries
{
    public class GetEffectiveCampaignDiscountQuery : IRequest<BaseCommandResponse<CampaignDiscountSummary>>
    {
        public long CustomerCode { get; set; }
        /// <summary>
        /// Nullable together with FiscalYear; both are passed as they are to
        /// GetCampaignPurchaseInfo.
        /// </summary>
        public long? SerialFactor { get; set; }
        public short? FiscalYear { get; set; }
        /// <summary>
        /// Per-product prices to price against; may be null and is passed through as TargetsPrice.
        /// </summary>
        public List<TargetsPriceDto>? Targets { get; set; }
    }

    internal sealed class GetEffectiveCampaignDiscountQueryHandler : IRequestHandler<GetEffectiveCampaignDiscountQuery, BaseCommandResponse<CampaignDiscountSummary>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IDiscountEnginCalculator _calculator;

        public GetEffectiveCampaignDiscountQueryHandler(IUnitOfWorkContext unitOfWorkContext, IDiscountEnginCalculator calculator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _calculator = calculator;
        }

        public async Task<BaseCommandResponse<CampaignDiscountSummary>> Handle(GetEffectiveCampaignDiscountQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var info = await unitOfWork.OrderingRepository.GetCampaignPurchaseInfo(request.CustomerCode, request.SerialFactor, request.FiscalYear);

            // The context is seeded with the dictionary form of the purchase info, and
            // CustomerPurchaseAmount is set to its TotalAmount.
            var context = new DiscountContext(info.ToDictionary())
            {
                CustomerPurchaseAmount = info.TotalAmount,
            };
            // Campaigns are loaded with details and collected into a list before the calculator
            // receives them.
            var campaigns = (await unitOfWork.CampaignRepository.GetAllByDetailAsync(null, null, true))
            .ToList();


            // OrderDate comes from the purchase info's PurchaseDate, not from the current time.
            var target = new TargetsDto
            {
                TargetsPrice = request.Targets,
                OrderDate = info.PurchaseDate
            };
            var result = await _calculator.CalculateDiscountForProductsWithDetail(campaigns, context, target);
            return BaseCommandResponse<CampaignDiscountSummary>.Success(result, "عملیات با موفقیت انجام شد", Application.Enums.General.SnackType.Default.GetDisplayName());
        }
    }
}
