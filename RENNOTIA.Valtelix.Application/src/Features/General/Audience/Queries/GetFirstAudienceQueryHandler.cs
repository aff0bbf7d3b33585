/*
 * Answers GetFirstAudienceQuery. It asks the correspondent repository of the default unit of work
 * for its first entry's identifier and wraps it with the Success factory.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر: استفاده از IUnitOfWorkContext
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

internal sealed class GetFirstAudienceQueryHandler : IRequestHandler<GetFirstAudienceQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
        		
    public GetFirstAudienceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
	
    public async Task<BaseCommandResponse<long>> Handle(GetFirstAudienceQuery request, 
        CancellationToken cancellationToken)
    {
        var entityId = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetFirst();
        // The long from GetFirst is passed through unchanged, and Success builds the response.
        // Nothing here catches repository exceptions.
        return BaseCommandResponse<long>.Success(entityId);
    }
}
