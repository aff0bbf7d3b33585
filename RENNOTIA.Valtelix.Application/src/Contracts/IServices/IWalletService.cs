/*
 * Sends a confirmation SMS for a wallet key and score to a correspondent's mobile number.
 */
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface IWalletService
{
    Task SendConfirmationSmsAsync(string walletKey, int score, string correspondentMobileNo, string connectionId, string param,
                                  bool isPayment);
}
