/*
 * Writes one caller-chosen key and value into a named section, optionally in a named database, and
 * reports Data as true once the write completes. If IsEmpty reports the section as empty, it is
 * replaced with "Public" before the write.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

public class SetKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? Key { get; set; }

    public string? Value { get; set; }

    public string? DatabaseName { get; set; }

    public string? Section { get; set; }
}

internal sealed class SetKeyValueCommandHandler : IRequestHandler<SetKeyValueCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public SetKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SetKeyValueCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        if (request.Section.IsEmpty())
        {
            // The request object itself is changed, so anything that holds the same instance
            // afterwards sees "Public".
            request.Section = "Public";
        }

        // The ! operators only silence nullability warnings; Key and Value are not checked here.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync(request.Key!, request.Value!, request.Section!, request.DatabaseName);

        return new()
        {
            Data = true,
        };
    }
}
