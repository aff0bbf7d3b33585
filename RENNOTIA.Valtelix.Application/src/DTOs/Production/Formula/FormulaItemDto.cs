/*
 * Holds only a formula's serial and name, for lists that need nothing more.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula
{
    public class FormulaItemDto
    {
        public long Serial { get; set; }
        public string Name { get; set; }
    }
}
