/*
 * Holds filter fields grouped under one group name. Each item pairs an id, name, description,
 * category and filter type with the condition operators allowed for that field and its field type.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub
{
    public class AllowFilterFieldDto
    {
        public string GroupName { get; set; }
        public List< FilterFieldItem> FilterField { get; set; }
    }

    public class FilterFieldItem
    {
        public short Id { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public string Category { get; set; }
        public string FilterType { get; set; }
        public List<ConditionOperator> FieldAllowedOperator { get; set; }
        public UserTaskFieldType FieldType { get; set; }
    }
}
