/*
 * Turns the customer club config fields of group "Campaign" into the list of conditions a campaign
 * can use. Each filter field becomes one SurveyConditionConfigDto that carries its allowed
 * operators, filter type and field details.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries
{
    public class GetCampaignConditionConfigQuery : IRequest<BaseCommandResponse<List<SurveyConditionConfigDto>>>
    { }

    internal sealed class GetCampaignConditionConfigQueryHandler : IRequestHandler<GetCampaignConditionConfigQuery, BaseCommandResponse<List<SurveyConditionConfigDto>>>
    {
        private readonly IMediator _mediator;
        public GetCampaignConditionConfigQueryHandler(IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<List<SurveyConditionConfigDto>>> Handle(GetCampaignConditionConfigQuery request, CancellationToken cancellationToken)
        {
            var resultCondition = (await _mediator.Send(new GetCustomerClubConfigFieldKeyValueQuery { GroupName = "Campaign" }))
                .Data;

            // Without filter fields an empty list is returned rather than null, so callers such as
            // CampaignProgressModifyCommand can iterate it safely.
            if (resultCondition.FilterField == null)
                return BaseCommandResponse<List<SurveyConditionConfigDto>>.Success(new List<SurveyConditionConfigDto>(), "عملیات با موفقیت انجام شد", Application.Enums.General.SnackType.Default.GetDisplayName());

            // The field Id is turned into a string ConditionId, Desc becomes the title, Name
            // becomes FieldName, and each allowed operator is wrapped in its own
            // OperatorFeatureDto. Combo1 is not filled here; CampaignProgressModifyCommand adds
            // club-group options to it afterwards.
            return BaseCommandResponse<List<SurveyConditionConfigDto>>.Success(resultCondition.FilterField.Select(item => new SurveyConditionConfigDto
            {
                ConditionId = item.Id.ToString(),
                ConditionTitle = item.Desc,
                Operator = item.FieldAllowedOperator.Select(op => new OperatorFeatureDto
                {
                    Operand = op
                }).ToList(),
                FilterType = item.FilterType,
                FieldName = item.Name,
                FieldType = item.FieldType
            }).ToList(), "عملیات با موفقیت انجام شد", Application.Enums.General.SnackType.Default.GetDisplayName());
        }
    }
}
