/*
 * Maps a source object to a destination type, untyped or typed.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.Mapper;

public interface IServiceMapper
{
    TDestination Map<TDestination>(object source);
    TDestination Map<TSource, TDestination>(TSource source);
}
