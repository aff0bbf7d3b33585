/*
 * Identifies a language by a name and a full name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Translate;

public class LanguageDto {
    public string Name     { get; set; }
    public string FullName { get; set; }
}
