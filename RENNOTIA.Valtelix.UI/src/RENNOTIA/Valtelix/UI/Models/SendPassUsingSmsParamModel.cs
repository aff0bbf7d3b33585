/*
 * Wraps a single int Value.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class SendPassUsingSmsParamModel
{
        public int Value { get; set; }
}
