/*
 * Reports whether any two tracking rows in the request are identical. If some are, it looks up a
 * product name for each duplicated group and returns the names, comma-joined, in Message with Data
 * true. Otherwise Data is false and Message is null.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

public class IsDuplicateFactorItemQuery : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<FactorItemProductTrackingParamDto>? Items { get; set; }
}
internal sealed class IsDuplicateFactorItemQueryHandler : IRequestHandler<IsDuplicateFactorItemQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public IsDuplicateFactorItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicateFactorItemQuery request, CancellationToken cancellationToken)
    {
        // The anonymous-type key compares all five fields by value, so rows that differ in any one
        // of them are not duplicates.
        var items = request.Items!.GroupBy(x => new
        {
            x.Id,
            x.SerialNumber,
            x.ExpireDate,
            x.TrackingCode,
            x.TrackingDate
        });
        var result = items.Any(x => x.Count() > 1);
        List<string> nameArr = new List<string>();
        if (result)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // One entry per duplicated group, so an Id that appears in two different duplicated
            // groups is looked up and named twice.
            var selectWhere = items
                .Where(x => x.Count() > 1)
                .Select(x => x.Key.Id)
                .ToList();
            foreach (var item in selectWhere)
            {
                // The Id is split on '-': "abc-7" queries ("abc", 7 via ToLong), and "abc" queries
                // ("abc", null).
                var name = await unitOfWork.ProductRepository.GetNameByIdAsync(item.Split("-")[0], item.Contains('-') ? item.Split("-")[1].ToLong(-1) : null);
                nameArr.Add(name);
            }
        }

        return new BaseCommandResponse<bool>
        {
            Data = result,
            Message = result ? nameArr.Join(",") : null
        };
    }
}
