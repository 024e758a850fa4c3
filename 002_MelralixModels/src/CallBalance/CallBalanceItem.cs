/*
 * Holds an account's call balance and the time it was last updated, behind an interface so
 * services can return either type.
 */
using System;

namespace Melralix.Models.CallBalance
{
  public interface ICallBalanceItem
  {
    double CurrentCallBalance { get; set; }
    DateTime LastUpdated { get; set; }
  }

  public class CallBalanceItem : ICallBalanceItem
  {
    public double CurrentCallBalance { get; set; }
    public DateTime LastUpdated { get; set; }

    public CallBalanceItem(double currentBalance, DateTime lastUpdated)
    {
      CurrentCallBalance = currentBalance;
      LastUpdated = lastUpdated;
    }
  }
}
