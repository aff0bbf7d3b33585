/*
 * Picks the candidate string most similar to a reference string.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService;

public interface ISimilarityChecker
{
    string MostSimilar(string reference, List<string> candidates);
}
