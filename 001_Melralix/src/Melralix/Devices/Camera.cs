/*
 * Abstract base for a capture device. It stores the device's name, id, list of supported modes,
 * the chosen mode, the encode size and a source rectangle. Subclasses implement starting,
 * stopping, snapshots and the properties window. Subclasses report state through the protected
 * CurrentState setter, which notifies CameraStateChange; frames go out through ReceiveFrame and
 * ReceiveSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melralix.Calling;
using System.Runtime.CompilerServices;

namespace Melralix.Devices
{
	public abstract class Camera
	{
		/// <summary>
		/// These are plain delegate fields, not events: assigning one replaces any earlier handler,
		/// and each stays null until set.
		/// </summary>
		public Action<CameraFrameBuffer> ReceiveSnapshot;

		public Action<CameraFrameBuffer> ReceiveFrame;

		public Action<CameraStates> CameraStateChange;

		private string _name;

		private CameraAttributes _currentAttribute;

		private List<CameraAttributes> _attributes;

		private string _deviceId;

		public int EncodeWidth;

		public int EncodeHeight;

		public VideoRectangle SourceRectangle;

		private CameraStates currentState;

		/// <summary>
		/// Frames are described as I420 unless a caller changes OutputFormat.
		/// </summary>
		private VideoFormat outputFormat = VideoFormat.VideoFormat_I420;

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public CameraAttributes CurrentAttribute
		{
			get
			{
				return _currentAttribute;
			}
			set
			{
				_currentAttribute = value;
			}
		}

		public List<CameraAttributes> Attributes
		{
			get
			{
				return _attributes;
			}
			set
			{
				_attributes = value;
			}
		}

		public string DeviceID
		{
			get
			{
				return _deviceId;
			}
			set
			{
				_deviceId = value;
			}
		}

		public VideoFormat OutputFormat
		{
			get
			{
				return outputFormat;
			}
			set
			{
				outputFormat = value;
			}
		}

		public CameraStates CurrentState
		{
			get
			{
				return currentState;
			}
			// Notifies on every assignment, including one that repeats the current state.
			protected set
			{
				currentState = value;
				if (CameraStateChange != null)
				{
					CameraStateChange(currentState);
				}
				GC.KeepAlive(this);
			}
		}

		public Camera()
		{
			_attributes = new List<CameraAttributes>();
		}

        public abstract void Start();

		public abstract void Stop();

        public abstract void TakePicture();

        public abstract void ShowPropertiesWindow(IntPtr handle);

        public abstract CameraController GetCameraController();

		/// <summary>
		/// Records the chosen mode and the encode size together. SourceRectangle is built from the
		/// mode's own size and the encode size.
		/// </summary>
		public void CaptureDimensions(CameraAttributes attribute, int inWidth, int inHeight)
		{
			_currentAttribute = attribute;
			EncodeWidth = inWidth;
			EncodeHeight = inHeight;
			SourceRectangle = new VideoRectangle(attribute.Width, attribute.Height, inWidth, inHeight);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns true when some mode matches width and height exactly, has at least the requested
		/// frame rate, and uses one of the given formats. For example, a 1280x720 request at 30 fps
		/// matches a 1280x720 mode at 60 fps. An empty attribute list or format array gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SupportsAttributes(int width, int height, int frameRate, VideoFormat[] supportedVideoFormats)
		{
			foreach (CameraAttributes current in _attributes)
			{
				for (int i = 0; i < supportedVideoFormats.Length; i++)
				{
					if (current.Width == width && current.Height == height && current.FrameRate >= frameRate && current.VideoFormat == supportedVideoFormats[i])
					{
						GC.KeepAlive(this);
						return true;
					}
				}
			}
			return false;
		}
	}
}
