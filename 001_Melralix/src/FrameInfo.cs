/*
 * Describes a three-plane image by raw plane pointers, strides and size, without owning the
 * memory. One constructor derives the planes from a single contiguous buffer, and the other takes
 * them as given.
 */
using System;
using System.Runtime.CompilerServices;

public unsafe class FrameInfo
{
	public byte* m_y;

	public byte* m_u;

	public byte* m_v;

	public int m_yStride;

	public int m_uStride;

	public int m_vStride;

	public int m_width;

	public int m_height;

	/// <summary>
	/// Assumes a contiguous planar 4:2:0 buffer. For 640x480 the second plane starts at byte 307200
	/// and the third at 384000, both with stride 320.
	/// </summary>
	public FrameInfo(IntPtr buffer, int width, int height)
	{
		m_y = null;
		m_u = null;
		m_v = null;
		m_yStride = 0;
		m_uStride = 0;
		m_vStride = 0;
		m_width = 0;
		m_height = 0;
		byte* ptr = (byte*)buffer.ToPointer();
		m_y = ptr;
		// Casting to long turns the addition into a plain byte offset on the address.
		ptr = (byte*)(width * height + (long)ptr);
		m_u = ptr;
		int chromaStride = width / 2;
		m_v = (byte*)(chromaStride * height / 2 + (long)ptr);
		m_yStride = width;
		m_uStride = chromaStride;
		m_vStride = chromaStride;
		m_width = width;
		m_height = height;
	}

	/// <summary>
	/// For planes stored apart or with padded strides; nothing here is derived or checked.
	/// </summary>
	public FrameInfo(byte* y, byte* u, byte* v, int yStride, int uStride, int vStride, int width, int height)
	{
		m_y = null;
		m_u = null;
		m_v = null;
		m_yStride = 0;
		m_uStride = 0;
		m_vStride = 0;
		m_width = 0;
		m_height = 0;
		m_y = y;
		m_u = u;
		m_v = v;
		m_yStride = yStride;
		m_uStride = uStride;
		m_vStride = vStride;
		m_width = width;
		m_height = height;
	}
}
