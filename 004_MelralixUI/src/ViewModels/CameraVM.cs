/*
 * Tracks the latest frame type from the video capture manager and turns it into a localized camera
 * status message for the view. The constructor subscribes UpdateFrame to the shared
 * VideoCaptureManager instance, so updates start as soon as the view model exists.
 */
using Melralix.Video;
using static Melralix.Video.FrameData;
using Melralix.UI.Localization;

namespace Melralix.UI.ViewModels;

/// <summary>
/// Provides view data for the camera.
/// </summary>
public class CameraVM : BaseVM
{
	private FrameType _currentFrameType;
	private string _cameraStatusText;

	/// <summary>
	/// Gets or sets the current FrameType.
	/// </summary>
	public FrameType CurrentFrameType
	{
		get { return _currentFrameType; }
		// SetProperty raises change notification only when the value differs.
		set { SetProperty(ref _currentFrameType, value); }
	}

	/// <summary>
	/// The constructor of the CameraVM.
	/// </summary>
	public CameraVM()
	{
		VideoCaptureManager.Instance.ShowFrameType += UpdateFrame;
	}

	private void UpdateFrame(FrameType frameType)
	{
		CurrentFrameType = frameType;

		// Only CameraInUse and NoCameraFound produce a message; every other frame type clears the
		// text.
		switch (frameType)
		{
			case FrameType.CameraInUse:
				CameraStatusText = Localization.Localization.GetString(Names.CameraMessageError);
				break;
			case FrameType.NoCameraFound:
				CameraStatusText = Localization.Localization.GetString(Names.CameraMessageNotFound);
				break;
			default:
				CameraStatusText = "";
				break;
		}
	}

	/// <summary>
	/// Gets or sets the status message of the camera.
	/// </summary>
	public string CameraStatusText
	{
		get { return _cameraStatusText; }
		set { SetProperty(ref _cameraStatusText, value); }
	}
}
