/*
 * Button identifiers numbered implicitly from reorder at 0, so each value is its position;
 * inserting a member renumbers every one after it.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public enum ActiveButton
    {
        reorder = 0,
        printfactor,
        printKitchen,
        temporarysave,
        abort,
        save,
        deliverycontinue,
        saveandsettlement,
        btnsavehall,
        btnsavenoprint,
        btnsavedelivery,
        btnsavetakeaway,
        btnsavereserve,
        btnonlysavereserve,
        btnsettle,
        digitalmenuaction
    }
}
