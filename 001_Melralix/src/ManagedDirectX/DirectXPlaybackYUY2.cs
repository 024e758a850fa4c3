/*
 * Playback variant holding a single Direct3D 9 texture pointer for packed YUY2 data; constructor
 * arguments pass straight to DirectXPlayback.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using ManagedDirectX;
using Melralix.Codec;
using Melralix.Codec.YUV;
using Melralix.Codec.DirectX.File;

namespace ManagedDirectX
{
    public unsafe class DirectXPlaybackYUY2 : DirectXPlayback
    {
        protected IDirect3DTexture9* d3dTextureYUV;

        public DirectXPlaybackYUY2(IntPtr windowHandle, int width, int height, UnmanagedMemoryStream shaderStream) :
            base(windowHandle, width, height, shaderStream)
        {
            // Starts null, so no texture exists after construction.
            d3dTextureYUV = null;
        }
    }
}
