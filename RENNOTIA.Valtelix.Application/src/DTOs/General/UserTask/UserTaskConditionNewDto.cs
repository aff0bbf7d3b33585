/*
 * Adds no members to UserTaskConditionNewParamDto, so it carries the same fields and defaults.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

public class UserTaskConditionNewDto : UserTaskConditionNewParamDto
{
}
