/*
 * Turns an underscore-joined state string into the workflow buttons to enable: temporarysave and
 * abort are always listed first, then each part of the string that names an ActiveButton value is
 * added. Parts are matched without regard to case and with hyphens removed.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.WorkFlow.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Responses;

    public class GetActiveButtonQuery : IRequest<BaseCommandResponse<IEnumerable<ActiveButton>>>
    {
        public string btnState { get; set; }
    }

    /// <summary>
    /// GetActiveButtonQueryHandler
    /// </summary>
    internal sealed class GetActiveButtonQueryHandler : IRequestHandler<GetActiveButtonQuery, BaseCommandResponse<IEnumerable<ActiveButton>>>
    {
        public GetActiveButtonQueryHandler()
        {
        }

        public async Task<BaseCommandResponse<IEnumerable<ActiveButton>>> Handle(GetActiveButtonQuery request, CancellationToken cancellationToken)
        {
            // btnState must not be null. Parts that match no member are skipped, so a string whose
            // parts name no member yields only the two fixed buttons.
            var allState = request.btnState.Split('_');
            var result = new List<ActiveButton>();
            result.AddRange(new[]{ActiveButton.temporarysave,ActiveButton.abort});
            foreach (var state in allState)
            {
                var find = GetData<ActiveButton>(state.Replace("-",""));
                if(find.HasValue)
                    result.Add(find.Value);
            }

            return new BaseCommandResponse<IEnumerable<ActiveButton>>
            {
                Data = result
            };
        }

        /// <summary>
        /// Returns null instead of throwing when key names no member. Enum.TryParse also accepts a
        /// numeric string, so "7" gives the value 7 whether or not a member has it.
        /// </summary>
        public T? GetData<T>(string key) where T : struct
        {
            if (Enum.TryParse(typeof(T), key, true, out var result))
            {
                return (T)result;
            }
            return null;
        }
    }
}
