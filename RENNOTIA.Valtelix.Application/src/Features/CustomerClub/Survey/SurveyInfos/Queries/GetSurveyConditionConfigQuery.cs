/*
 * Lists the survey filter conditions a user can build, each with the operators allowed on its
 * field. The handler asks the mediator for the customer-club config fields of group "Survey" and
 * keeps those whose Category equals the request's FilterCategory. It maps each of those into a
 * SurveyConditionConfigDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries
{

    public class GetSurveyConditionConfigQuery : IRequest<BaseCommandResponse<List<SurveyConditionConfigDto>>>
    {
        /// <summary>
        /// Defaults to "Filter". The category match below is exact and case-sensitive, so a
        /// different casing selects nothing.
        /// </summary>
        public string FilterCategory { get; set; } = "Filter";

    }

    internal sealed class GetSurveyConditionConfigQueryHandler : IRequestHandler<GetSurveyConditionConfigQuery, BaseCommandResponse<List<SurveyConditionConfigDto>>>
    {
        private readonly IMediator _mediator;
        public GetSurveyConditionConfigQueryHandler(IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<List<SurveyConditionConfigDto>>> Handle(GetSurveyConditionConfigQuery request, CancellationToken cancellationToken)
        {

            var conditionInfo = (await _mediator.Send(new GetCustomerClubConfigFieldKeyValueQuery() { GroupName = "Survey" }, cancellationToken)).Data.FilterField
                                                 .Where(x => x.Category == request.FilterCategory);

            // Id becomes a string for ConditionId, and each allowed operator becomes its own
            // OperatorFeatureDto; a field allowing two operators yields an Operator list of two.
            var list = conditionInfo.Select(item => new SurveyConditionConfigDto
            {
                ConditionId = item.Id.ToString(),
                FieldName = item.Name,
                ConditionTitle = item.Desc,
                Operator = item.FieldAllowedOperator.Select(op => new OperatorFeatureDto
                {
                    Operand = op

                }).ToList(),
                FilterType = item.FilterType,
                FieldType = item.FieldType
            }).ToList();

            return BaseCommandResponse<List<SurveyConditionConfigDto>>.Success(list);
        }

    }
}
