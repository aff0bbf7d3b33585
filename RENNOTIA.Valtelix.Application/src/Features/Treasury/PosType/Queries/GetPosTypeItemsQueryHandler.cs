/*
 * Answers the MediatR query for point-of-sale terminal types by building code/name pairs and
 * returning them in a response. Each code is a PosType enum member cast to long, and each name is
 * a translated label with a connection-kind suffix appended. The list is wrapped in a ResultSet
 * inside a BaseCommandResponse, with no data access or other handlers involved.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.PosType.Queries;

/// <summary>
/// Lists the card-terminal types as a fixed, in-memory set; nothing is read from storage, so adding
/// a terminal type means adding an entry here.
/// </summary>
internal sealed class GetPosTypeItemsQueryHandler(
    ITranslate translate)
    : IRequestHandler<GetPosTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    /// <summary>
    /// Holds the injected translator, which is read only inside Handle to localize each label.
    /// </summary>
    ITranslate _translate = translate;

    /// <summary>
    /// Neither the request nor the cancellation token is read, so every call yields the same nine
    /// entries. GetValue is called again on each request, so the labels depend on the translator's
    /// state at that moment.
    /// </summary>
    public Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetPosTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // Entries are returned in this listed order, not sorted by code. Only the Persian key
        // passes through the translator; the " PCtoPOS" or " AndroidPOS" suffix is concatenated
        // afterwards and stays untranslated in every language, for example the Sepehr entry's name
        // ends in " AndroidPOS".
        List<CodeNameModel> codeNameModels = new List<CodeNameModel>()
        {
            new CodeNameModel()
            {
                // Codes start at 3 and must stay stable, since callers store and compare the
                // numeric code, not the name.
                Code = (long)Enums.Treasury.Pos.PosType.MellatTcp,
                Name = _translate.GetValue("پوز به پرداخت ملت") + " PCtoPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.IranKishTcp,
                Name = _translate.GetValue("پوز ایران کیش") + " PCtoPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.SamanTcp,
                Name = _translate.GetValue("پوز سامان کیش") + " PCtoPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.TopTcp,
                Name = _translate.GetValue("پوز تجارت الکترونیک پارسیان (تاپ)") + " PCtoPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.PardakhtNovin,
                Name = _translate.GetValue("پوز پرداخت نوین") + " AndroidPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.Link,
                Name = _translate.GetValue("پوز لینک پرداخت سبز") + " AndroidPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.Sepehr,
                Name = _translate.GetValue("پوز پرداخت الکترونیک سپهر") + " AndroidPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.Sadad,
                Name = _translate.GetValue("پوز سداد بانک ملی") + " PCtoPOS",
            },
            new CodeNameModel()
            {
                Code = (long)Enums.Treasury.Pos.PosType.Ap,
                Name = _translate.GetValue("پوز آسان پرداخت") + " PCtoPOS",
            }
        };

        // Completes synchronously; RecordCount always equals the list length because there is no
        // paging.
        return Task.FromResult(new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = new ResultSet<CodeNameModel>()
            {
                Result = codeNameModels,
                RecordCount = codeNameModels.Count
            }
        });
    }
}
