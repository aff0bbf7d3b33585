/*
 * Generic id-and-name pair whose id type the caller chooses.
 */
namespace RENNOTIA.Valtelix.Application.DTOs;

public class ComboItemDto<T>
{
    public T Id { get; set; }
    public string Name { get; set; }
}
