/*
 * An application build and a date, both kept as strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Extended
{
    public class ExtVersionDto
    {
        public string AppBuild { get; set; }

        public string Date { get; set; }
    }
}
