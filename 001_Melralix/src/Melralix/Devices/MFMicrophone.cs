/*
 * Captures audio from one endpoint with NAudio's WASAPI capture and forwards each recorded block
 * to DeliverAudioPacket as a pointer and a byte count.
 */
using System;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Melralix.Devices
{
	public class MFMicrophone : Microphone
	{
		private MMDevice _device;

		private WasapiCapture _capture;

		public MFMicrophone(MMDevice device)
		{
			_device = device;
			DeviceID = device.ID;
		}

		public override void Start()
		{
			// Starting again while a capture exists keeps the first capture.
			if (_capture == null)
			{
				_capture = new WasapiCapture(_device);
				_capture.DataAvailable += Capture_DataAvailable;
				_capture.StartRecording();
			}
		}

		public override void Stop()
		{
			if (_capture != null)
			{
				_capture.StopRecording();
				_capture.Dispose();
				_capture = null;
			}
		}

		private unsafe void Capture_DataAvailable(object sender, WaveInEventArgs e)
		{
			Action<IntPtr, int> deliverAudioPacket = DeliverAudioPacket;
			if (deliverAudioPacket != null)
			{
				// The buffer is pinned only while the delegate runs, and only BytesRecorded bytes
				// of it hold new audio.
				fixed (byte* data = e.Buffer)
				{
					deliverAudioPacket((IntPtr)data, e.BytesRecorded);
				}
			}
		}
	}
}
