/*
 * Direction is signed, +1 for In and -1 for Out, with 0 naming neither.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType
{
    public enum StateInOut
    {
        In = 1,

        Out = -1
    }

}
