/*
 * Plain data record of call statistics: frame and data rates, packet counts and loss percentages,
 * codec, protocol, target bit rates, and playback and record dimensions. It has no logic of its
 * own.
 */
namespace Melralix.Calling
{
	public class CallStatsInfo
	{
		public int PlaybackFrameRate;

		public int RecordFrameRate;

		public int PlaybackDataRate;

		public int RecordDataRate;

		public float ReceivedPacketsLostPercent;

		public int TotalReceivedPackets;

		public int LostPackets;

		public float TotalLossPercent;

		public VideoCodec VideoPlaybackCodec;

		public CallProtocol Protocol;

		public int PlaybackTargetBitRate;

		public int RecordTargetBitRate;

		public int PlaybackWidth;

		public int PlaybackHeight;

		public int RecordWidth;

		public int RecordHeight;
	}
}
