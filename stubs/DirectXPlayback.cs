// Stand-in for the Direct3D 9 renderer behind the video views. It cannot render on this machine:
// it creates no device and no surface, so GetSurface gives no surface and the views show nothing.
// It keeps the state the callers drive: device state, frame size, and the planes of the last
// frame written, which Render reports once and Clear blanks.
using System;
using System.IO;

namespace ManagedDirectX
{
    public unsafe class DirectXPlayback : IDisposable
    {
        private DeviceState state;
        private int width;
        private int height;
        private byte[] texture;
        private bool frameWritten;

        public DirectXPlayback(IntPtr windowHandle, int width, int height, UnmanagedMemoryStream shaderStream)
        {
            state = DeviceState.Ok;
            RenderSizeChange(width, height);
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
            if (state != DeviceState.Ok)
            {
                return false;
            }
            this.width = width;
            this.height = height;
            texture = new byte[width * height * 3 / 2];
            frameWritten = false;
            return true;
        }

        /// <summary>
        /// Copies the frame's Y plane and its two half-size chroma planes into the texture.
        /// </summary>
        public void WriteToTexture(FrameInfo frame)
        {
            if (frame.m_width != width || frame.m_height != height)
            {
                return;
            }
            int chromaWidth = width / 2;
            int chromaHeight = height / 2;
            fixed (byte* y = texture)
            {
                byte* u = y + width * height;
                byte* v = u + chromaWidth * chromaHeight;
                CopyPlane(frame.m_y, frame.m_yStride, y, width, height);
                CopyPlane(frame.m_u, frame.m_uStride, u, chromaWidth, chromaHeight);
                CopyPlane(frame.m_v, frame.m_vStride, v, chromaWidth, chromaHeight);
            }
            frameWritten = true;
        }

        private static void CopyPlane(byte* source, int stride, byte* target, int rowLength, int rows)
        {
            for (int row = 0; row < rows; row++)
            {
                Buffer.MemoryCopy(source + row * stride, target + row * rowLength, rowLength, rowLength);
            }
        }

        public bool Render()
        {
            bool rendered = frameWritten && state == DeviceState.Ok;
            frameWritten = false;
            return rendered;
        }

        public IntPtr GetSurface()
        {
            return IntPtr.Zero;
        }

        public void Clear()
        {
            Array.Clear(texture);
            frameWritten = false;
        }

        public void Dispose()
        {
            texture = null;
            state = DeviceState.NotInitialized;
        }
    }
}
