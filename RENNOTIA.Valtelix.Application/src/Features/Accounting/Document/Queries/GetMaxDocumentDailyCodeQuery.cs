/*
 * Returns the highest daily document code for one date, split by the IsNote flag. The handler
 * converts the local date and asks the document repository for the maximum.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public sealed class GetMaxDocumentDailyCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public bool IsNote { get; set; }
    public string? DateLocal { get; set; }
}

internal sealed class GetMaxDocumentDailyCodeQueryHandler : IRequestHandler<GetMaxDocumentDailyCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxDocumentDailyCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<long>> Handle(GetMaxDocumentDailyCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork=_unitOfWorkContext.GetUnitOfWork();
        // GetSystemDate gives a nullable date, which is null when DateLocal cannot be converted.
        var date = request.DateLocal.GetSystemDate();
        // The null-forgiving .Value throws when the date did not convert, so DateLocal must hold a
        // convertible date.
        var code = await unitOfWork.DocumentRepository.GetMaxDailyCodeAsync(request.IsNote,date!.Value);

        return new BaseCommandResponse<long>()
        {
            Data = code,
        };
    }
}
