/*
 * Wraps a camera's two DirectShow control interfaces and exposes their supported settings as
 * property objects. The constructor tries every value of CameraControlType and VideoQualityType
 * against its interface, keeps only those the device reports as supported, then applies two
 * defaults through Find. The controller takes over the interface pointers it is given and releases
 * them on Dispose. Either pointer may be null, which leaves that list empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Melralix.Devices
{
	public unsafe partial class CameraController : IDisposable
	{
		/// <summary>
		/// Filled once by the constructor and cleared on Dispose; a value appears here only if the
		/// device reported it as supported.
		/// </summary>
		public List<CameraControlProperty> CameraControlProperties;

		public List<CameraVideoProperty> VideoControlProperties;

		private IAMCameraControl* ControlProperties;

		private IAMVideoProcAmp* VideoQualityProperties;

		public CameraController(IAMCameraControl* controlProperties, IAMVideoProcAmp* videoQualityProperties)
		{
			CameraControlProperties = new List<CameraControlProperty>();
			VideoControlProperties = new List<CameraVideoProperty>();
			ControlProperties = controlProperties;
			if (controlProperties != null)
			{
				// Each enum value is probed with its own wrapper, and unsupported ones are
				// dropped, so callers never see a property the device rejects.
				foreach (CameraControlType controlType in Enum.GetValues(typeof(CameraControlType)))
				{
					if (Enum.IsDefined(typeof(CameraControlType), controlType))
					{
						CameraControlProperty cameraControlProperty = new CameraControlProperty(ControlProperties, controlType);
						if (cameraControlProperty.IsSupported())
						{
							CameraControlProperties.Add(cameraControlProperty);
						}
					}
				}
			}
			VideoQualityProperties = videoQualityProperties;
			if (videoQualityProperties != null)
			{
				foreach (VideoQualityType qualityType in Enum.GetValues(typeof(VideoQualityType)))
				{
					if (Enum.IsDefined(typeof(VideoQualityType), qualityType))
					{
						CameraVideoProperty cameraVideoProperty = new CameraVideoProperty(VideoQualityProperties, qualityType);
						if (cameraVideoProperty.IsSupported())
						{
							VideoControlProperties.Add(cameraVideoProperty);
						}
					}
				}
			}
			// Defaults are applied after both lists are built, because Find only searches them.
			// When the device lacks a property, Find returns null and that default is skipped.
			CameraProperty cameraProperty = Find(CameraControlType.AutoExposurePriority);
			if (cameraProperty != null)
			{
				cameraProperty.SetValue(0);
			}
			CameraProperty cameraProperty2 = Find(CameraControlType.Focus);
			if (cameraProperty2 != null)
			{
				cameraProperty2.Auto = false;
			}
			GC.KeepAlive(this);
		}

        [HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Cleanup();
			}
			else
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Clears the wrappers before releasing the interfaces they were built on, then nulls the
		/// fields so the object no longer refers to them.
		/// </summary>
		private void Cleanup()
		{
			CameraControlProperties.Clear();
			VideoControlProperties.Clear();
			MediaFoundation.Release(ControlProperties);
			ControlProperties = null;
			MediaFoundation.Release(VideoQualityProperties);
			VideoQualityProperties = null;
		}

		/// <summary>
		/// Returns the first wrapper of that type, or null when the device did not report it as
		/// supported.
		/// </summary>
		public CameraProperty Find(VideoQualityType propertyId)
		{
			foreach (CameraVideoProperty cameraVideoProperty in VideoControlProperties)
			{
				if (cameraVideoProperty.PropertyType == propertyId)
				{
					GC.KeepAlive(this);
					return cameraVideoProperty;
				}
			}
			return null;
		}

		public CameraProperty Find(CameraControlType propertyId)
		{
			foreach (CameraControlProperty cameraControlProperty in CameraControlProperties)
			{
				if (cameraControlProperty.PropertyType == propertyId)
				{
					GC.KeepAlive(this);
					return cameraControlProperty;
				}
			}
			return null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
