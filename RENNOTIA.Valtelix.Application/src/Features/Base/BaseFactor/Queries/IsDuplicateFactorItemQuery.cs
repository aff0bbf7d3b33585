/*
 * Checks a batch of factor items for duplicates. Items are grouped by id together with serial
 * number, expiry date, tracking code and tracking date, and any group with more than one member
 * counts as a duplicate. For each such group the handler looks up a product name, then returns the
 * boolean as data and the names, joined by commas, as the message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

public class IsDuplicateFactorItemQuery : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<FactorItemProductTrackingParamDto> Items { get; set; } = null!;
}

internal sealed class IsDuplicateFactorItemQueryHandler : IRequestHandler<IsDuplicateFactorItemQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public IsDuplicateFactorItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicateFactorItemQuery request,
        CancellationToken cancellationToken)
    {
        // The grouping is deferred, so Any and the second query below each enumerate and regroup
        // the items again.
        var duplicate = (from x in request.Items
            group x by new {x.Id, x.SerialNumber, x.ExpireDate, x.TrackingCode, x.TrackingDate});

        var isDuplicate = duplicate.Any(x => x.Count() > 1);

        var nameArr = new List<string>();

        if (isDuplicate)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // One key is yielded per duplicate group, so an id whose duplicates differ in another
            // tracked field produces its name more than once.
            var duplicateDataId = (from x in duplicate
                where x.Count() > 1
                select x.Key.Id);

            foreach (var dupData in duplicateDataId)
            {
                // The text before the first dash is the first argument, and the second segment,
                // converted with ToLong, is the second, or null with no dash; for example "12-5"
                // gives "12" and 5.
                string name = await unitOfWork.ProductRepository.GetNameByIdAsync(dupData.Split("-")[0],
                    dupData.Contains('-') ? dupData.Split("-")[1].ToLong() : null);

                nameArr.Add(name);
            }
        }

        // Message stays null when nothing is duplicated.
        return new BaseCommandResponse<bool>
        {
            Data = isDuplicate,
            Message = isDuplicate ? nameArr.Join(",") : null
        };
    }
}
