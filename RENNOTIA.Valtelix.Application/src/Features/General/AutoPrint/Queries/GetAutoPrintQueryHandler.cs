/*
 * Answers GetAutoPrintQuery. It passes the code and print type to the auto-print repository of the
 * default unit of work and wraps whatever DTO comes back.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر: استفاده از IUnitOfWorkContext
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;

internal sealed class GetAutoPrintQueryHandler : IRequestHandler<GetAutoPrintQuery, BaseCommandResponse<AutoPrintDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAutoPrintQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    	
    public async Task<BaseCommandResponse<AutoPrintDto>> Handle(GetAutoPrintQuery request, 
        CancellationToken cancellationToken)
    {
        var autoPrint = await _unitOfWorkContext.GetUnitOfWork().AutoPrintRepository.GetAsync(request.Code, request.PrintType);
        
        // The repository result is used as is. Unlike the audience handler, there is no substitute
        // object when nothing matches.
        return new BaseCommandResponse<AutoPrintDto> {Data = autoPrint};
    }
}
