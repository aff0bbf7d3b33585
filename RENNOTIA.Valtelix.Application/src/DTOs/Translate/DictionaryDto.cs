/*
 * One translation entry: a token code with its name, translated value and language.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Translate;

public class DictionaryDto {
    public long   TokenCode { get; set; }
    public string Name      { get; set; }
    public string Value     { get; set; }
    public string Lang      { get; set; }
}
