// Stand-in for the Direct3D 9 renderer behind the video views. It cannot render on this machine:
// it creates no device and no surface, so GetSurface gives no surface, frames written to it are
// dropped, Render reports nothing rendered and the views show nothing. It keeps only the device
// state the callers drive.
using System;
using System.IO;

namespace ManagedDirectX
{
    public class DirectXPlayback : IDisposable
    {
        private DeviceState state;

        public DirectXPlayback(IntPtr windowHandle, int width, int height, UnmanagedMemoryStream shaderStream)
        {
            state = DeviceState.Ok;
        }

        public DeviceState DeviceAvailable()
        {
            return state;
        }

        public bool Reset()
        {
            if (state == DeviceState.NotInitialized)
            {
                return false;
            }
            state = DeviceState.Ok;
            return true;
        }

        public Guid DefaultAdapterGuid()
        {
            return Guid.Empty;
        }

        public bool RenderSizeChange(int width, int height)
        {
            return state == DeviceState.Ok;
        }

        public void WriteToTexture(FrameInfo frame)
        {
        }

        public bool Render()
        {
            return false;
        }

        public IntPtr GetSurface()
        {
            return IntPtr.Zero;
        }

        public void Clear()
        {
        }

        public void Dispose()
        {
            state = DeviceState.NotInitialized;
        }
    }
}
