/*
 * Playback variant for I420 frames: constructor arguments pass unchanged to DirectXPlayback, and
 * it adds three Direct3D 9 texture pointers, one each for the Y, U and V planes.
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
    public unsafe class DirectXPlaybackI420 : DirectXPlayback
    {
        protected IDirect3DTexture9* d3dTextureY;
        protected IDirect3DTexture9* d3dTextureU;
        protected IDirect3DTexture9* d3dTextureV;

        public DirectXPlaybackI420(IntPtr windowHandle, int width, int height, UnmanagedMemoryStream shaderStream) :
            base(windowHandle, width, height, shaderStream)
        {
            // All three pointers start null, so the object holds no texture after construction.
            d3dTextureY = null;
            d3dTextureU = null;
            d3dTextureV = null;
        }
    }
}
