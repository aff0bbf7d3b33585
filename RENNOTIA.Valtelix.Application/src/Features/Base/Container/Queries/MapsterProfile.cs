namespace RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;

/// <summary>
/// Base of a request's Mapster profile; the shop invoice requests derive empty profiles from it.
/// </summary>
public abstract class MapsterProfile
{
}
