/*
 * Gives a hall's code and name with its total and occupied table counts, both held as short.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{

    public class HallSummaryDto
    {
        public short Code { get; set; }
        public string Name { get; set; }
        public short TableCount { get; set; }
        public short FullTableCount { get; set; }
    }

}
