/*
 * Holds a description and a field name as two settable strings.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Dto
{
    public class LogParamDto
    {
        public string Description { get; set; }
        public string FieldName { get; set; }

    }
}
