/*
 * Turns input into a token string and extracts PureToken state from input.
 */
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Contracts.Common.Interfaces;

public interface IClientStateTokenProvider
{
    string ToToken(string input);

    PureToken ExtractTokenState(string input);
}
