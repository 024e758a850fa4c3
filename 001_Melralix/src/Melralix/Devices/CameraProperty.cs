/*
 * Reads and writes one camera or image setting through a native control interface by calling its
 * function table directly. The two subclasses differ only in which interface and which enum supply
 * the property number.
 */
using System.Runtime.InteropServices;

namespace Melralix.Devices
{
	/// <summary>
	/// One adjustable camera setting. The camera control and the video processing amplifier
	/// interfaces share the layout used here: GetRange, Set and Get after IUnknown, with flag 1 for
	/// automatic and 2 for manual.
	/// </summary>
	public abstract unsafe class CameraProperty
	{
		private const int FlagsAuto = 1;

		private const int FlagsManual = 2;

		private void* _control;

		private int _property;

		protected CameraProperty(void* control, int property)
		{
			_control = control;
			_property = property;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSupported()
		{
			int min, max, step, defaultValue, caps;
			// The range values are read and discarded. Only the success of the call decides
			// whether the setting counts as supported.
			return ((delegate* unmanaged[Stdcall]<void*, int, int*, int*, int*, int*, int*, int>)MediaFoundation.Slots(_control)[3])(_control, _property, &min, &max, &step, &defaultValue, &caps) >= 0;
		}

		private int Get(int* flags)
		{
			// The value stays 0 if the read fails, since the result code is not checked.
			int value = 0;
			((delegate* unmanaged[Stdcall]<void*, int, int*, int*, int>)MediaFoundation.Slots(_control)[5])(_control, _property, &value, flags);
			return value;
		}

		private void Set(int value, int flags)
		{
			((delegate* unmanaged[Stdcall]<void*, int, int, int, int>)MediaFoundation.Slots(_control)[4])(_control, _property, value, flags);
		}

		public int Value
		{
			get
			{
				int flags;
				return Get(&flags);
			}
			set
			{
				// Writing a value always switches the setting to manual.
				Set(value, FlagsManual);
			}
		}

		public bool Auto
		{
			get
			{
				int flags = 0;
				Get(&flags);
				return (flags & FlagsAuto) != 0;
			}
			set
			{
				// Changing automatic mode writes the current value back with the new flag. Turning
				// automatic off therefore keeps the value the camera had.
				Set(Value, value ? FlagsAuto : FlagsManual);
			}
		}

		public void SetValue(int value)
		{
			Value = value;
		}
	}

	public unsafe class CameraControlProperty : CameraProperty
	{
		public CameraControlType PropertyType;

		/// <summary>
		/// The enum value is the property number passed to the interface.
		/// </summary>
		public CameraControlProperty(IAMCameraControl* control, CameraControlType propertyType) : base(control, (int)propertyType)
		{
			PropertyType = propertyType;
		}
	}

	public unsafe class CameraVideoProperty : CameraProperty
	{
		public VideoQualityType PropertyType;

		public CameraVideoProperty(IAMVideoProcAmp* control, VideoQualityType propertyType) : base(control, (int)propertyType)
		{
			PropertyType = propertyType;
		}
	}
}
