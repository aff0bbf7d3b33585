/*
 * Adapts an injected Mapster IMapper to the IServiceMapper contract. Both Map overloads forward
 * straight to it: one takes the source type from the object at runtime, the other as a type
 * argument.
 */
using Mapster;
using MapsterMapper;
using RENNOTIA.Valtelix.Application.Contracts.Mapper;

namespace RENNOTIA.Valtelix.Infrastructure.Mappers;
public class MapsterMapperAdapter : IServiceMapper
{
    private readonly IMapper _mapper;

    public MapsterMapperAdapter(IMapper mapper)
    {
        _mapper = mapper;
    }

    public TDestination Map<TDestination>(object source)
    {
        return _mapper.Map<TDestination>(source);
    }

    public TDestination Map<TSource, TDestination>(TSource source)
    {
        return _mapper.Map<TSource, TDestination>(source);
    }
}
