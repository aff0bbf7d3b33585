using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign
{
    /// <summary>
    /// One campaign condition; it joins with And and uses the LastDay period by default.
    /// </summary>
    public class CampaignConditionDto
    {
        public int Id { get; set; }

        public int CampaignId { get; set; }

        public string FieldName { get; set; }

        public ConditionOperatorDto Operator { get; set; }

        public string OperandValue1 { get; set; }

        public string OperandValue2 { get; set; }

        public LogicalOperators LogicalOperator { get; set; } = LogicalOperators.And;

        public RelativePeriod? Period { get; set; } = RelativePeriod.LastDay;
    }
}
