/*
 * Answers GetAllAutoPrintQuery. It forwards the print type, filter, sort and page number to the
 * auto-print repository of the default unit of work and returns its result set unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر: استفاده از IUnitOfWorkContext
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;

internal sealed class GetAllAutoPrintQueryHandler : IRequestHandler<GetAllAutoPrintQuery, BaseCommandResponse<ResultSet<AutoPrintDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllAutoPrintQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    	
    public async Task<BaseCommandResponse<ResultSet<AutoPrintDto>>> Handle(GetAllAutoPrintQuery request, 
        CancellationToken cancellationToken)
    {
        // The repository already returns ResultSet<AutoPrintDto>, so no per-item mapping is
        // needed, unlike the reports handler. A null PrintType is forwarded as null.
        var autoList = await _unitOfWorkContext.GetUnitOfWork().AutoPrintRepository.GetAllAsync(printType:request.PrintType,
            filter:request.Filter, sort:request.Sort, pageNo:request.PageNo);
        
        // Records and RecordCount both come straight from the repository.
        return new BaseCommandResponse<ResultSet<AutoPrintDto>> { Data=(autoList) };
    }
}
