/*
 * Builds the list of survey filter conditions from the customer club field configuration. A nested
 * MediatR query loads the Survey group, fields are kept by category, and each one is projected
 * into a SurveyConditionConfigDto with its allowed operators.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries
{
    public class GetSurveyConditionQuery : IRequest<BaseCommandResponse<List<SurveyConditionConfigDto>>>
    {
        /// <summary>
        /// Defaults to Filter, so a request that never sets it selects fields whose Category is
        /// exactly that string. The comparison is ordinal and case-sensitive.
        /// </summary>
        public string FilterCategory { get; set; } = "Filter";
    }

    internal sealed class GetSurveyConditionQueryHandler : IRequestHandler<GetSurveyConditionQuery, BaseCommandResponse<List<SurveyConditionConfigDto>>>
    {
        private readonly IMediator _mediator;
        public GetSurveyConditionQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<List<SurveyConditionConfigDto>>> Handle(GetSurveyConditionQuery request, CancellationToken cancellationToken)
        {
            var result = await _mediator.Send(new GetCustomerClubConfigFieldKeyValueQuery { GroupName = "Survey" });

            var filterFields = result.Data.FilterField.Where(x => x.Category == request.FilterCategory);

            // The Id is turned into text, and each allowed operator becomes one OperatorFeatureDto
            // in the same order. When no fields match, the result is an empty list that is still
            // returned as a success.
            return BaseCommandResponse<List<SurveyConditionConfigDto>>.Success(filterFields.Select(item => new SurveyConditionConfigDto
            {
                ConditionId = item.Id.ToString(),
                ConditionTitle = item.Desc,
                Operator = item.FieldAllowedOperator.Select(op => new OperatorFeatureDto
                {
                    Operand = op
                }).ToList(),
                FilterType = item.FilterType
            }).ToList(), "عملیات با موفقیت انجام شد");
        }

    }
}
