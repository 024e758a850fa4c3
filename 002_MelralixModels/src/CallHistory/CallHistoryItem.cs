/*
 * Describes one call-history record as a mutable data object and offers Copy to duplicate it, so a
 * caller can change a copy without touching the record it came from.
 */
using System;

namespace Melralix.Models.CallHistory
{
  public interface ICallHistoryItem
  {
    int ID { get; set; }
    DateTime CreatedTimeStamp { get; set; }
    String DisplayName { get; set; }
    String RemoteAddress { get; set; }
    String Peer { get; set; }
    bool Outgoing { get; set; }
    String CallType { get; set; }
    String Side { get; set; }
    int Duration { get; set; }
  }

  public class CallHistoryItem : ICallHistoryItem
  {
    public int ID { get; set; }
    public DateTime CreatedTimeStamp { get; set; }
    public String DisplayName { get; set; }
    public String RemoteAddress { get; set; }
    public String Peer { get; set; }
    public bool Outgoing { get; set; }
    public String CallType { get; set; }
    public String Side { get; set; }
    public int Duration { get; set; }

    /// <summary>
    /// Takes every field positionally; the order must match the order Copy passes them in, and
    /// because several parameters are strings, swapping two of them would still compile.
    /// </summary>
    public CallHistoryItem(int id, DateTime createdTimeStamp,
                            String displayName, String remoteAddress,
                            String peer, bool outgoing, String callType,
                            String side, int duration)
    {
      ID = id;
      CreatedTimeStamp = createdTimeStamp;
      DisplayName = displayName;
      RemoteAddress = remoteAddress;
      Peer = peer;
      Outgoing = outgoing;
      CallType = callType;
      Side = side;
      Duration = duration;
    }

    /// <summary>
    /// Builds a new item from every field; the fields are ints, a bool, a DateTime or strings, and
    /// strings are immutable, so the copy shares no mutable state with its source.
    /// </summary>
    public CallHistoryItem Copy()
    {
      return new CallHistoryItem(ID, CreatedTimeStamp,
                                  DisplayName, RemoteAddress,
                                  Peer, Outgoing, CallType,
                                  Side, Duration);
    }
  }
}
