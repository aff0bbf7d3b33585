/*
 * Picks the candidate closest to a reference, where each is an underscore-separated integer
 * sequence. A candidate that contains the reference as an ordered subsequence beats every other,
 * and among those the shortest wins. Otherwise the smallest edit distance wins, ties keep the
 * earliest candidate, and an empty candidate list returns null.
 */
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService;

public class SimilarityChecker : ISimilarityChecker
{
    /// <summary>
    /// Example: "3_1_4" gives [3,1,4], and empty parts such as in "3__4" are skipped. A non-integer
    /// part throws FormatException.
    /// </summary>
    private List<int> Parse(string seq)
        => seq.Split('_', StringSplitOptions.RemoveEmptyEntries)
            .Select(int.Parse)
            .ToList();

    private bool IsSubsequence(List<int> small, List<int> big)
    {
        int i = 0;
        // A greedy scan: i advances only on an in-order match, so [1,2] is found in [1,3,2] but
        // not in [2,1].
        for (int j = 0; j < big.Count && i < small.Count; j++)
            if (small[i] == big[j]) i++;
        return i == small.Count;
    }

    private int EditDistance(List<int> a, List<int> b)
    {
        int m = a.Count, n = b.Count;
        // dp[i,j] holds the edit distance between the first i items of a and the first j of b,
        // with unit-cost insert, delete and substitute. Example: [1,2] vs [1,3] gives 1.
        var dp = new int[m + 1, n + 1];
        for (int i = 0; i <= m; i++) dp[i, 0] = i;
        for (int j = 0; j <= n; j++) dp[0, j] = j;
        for (int i = 1; i <= m; i++)
        {
            for (int j = 1; j <= n; j++)
            {
                if (a[i - 1] == b[j - 1])
                    dp[i, j] = dp[i - 1, j - 1];
                else
                    dp[i, j] = 1 + Math.Min(
                        dp[i - 1, j - 1],
                        Math.Min(dp[i - 1, j],
                            dp[i, j - 1]));
            }
        }

        return dp[m, n];
    }


    public string MostSimilar(string reference, List<string> candidates)
    {
        var refList = Parse(reference);
        string? best = null;
        // The start value is larger than any real score, so the first candidate always replaces
        // it.
        var bestScore = (simFlag: int.MaxValue, dist: int.MaxValue);

        foreach (var cand in candidates)
        {
            var candList = Parse(cand);

            (int a, int d) score = IsSubsequence(refList, candList)
                ? (0, candList.Count)
                : (1, EditDistance(refList, candList));

            // Tuples compare by flag first, then by distance. Example: with reference 1_2, "1_3_2"
            // scores (0,3) and beats "1_4" at (1,1). The strict less-than keeps the earlier
            // candidate on ties.
            if (score.CompareTo(bestScore) < 0)
            {
                bestScore = score;
                best = cand;
            }
        }

        return best;
    }
}
