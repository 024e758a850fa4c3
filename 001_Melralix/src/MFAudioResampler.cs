/*
 * Holds raw native Media Foundation pointers for one transform, its input and output media types,
 * samples and buffers.
 */
using System;
using Melralix;
using GEN_ERROR = System.Int32;



class MFAudioResampler
{
    unsafe IMFTransform* m_pAudioTransform;
    unsafe IMFMediaType* m_pInputType;
    unsafe IMFMediaType* m_pOutputType;
    unsafe IMFSample* m_pSampleInput;
    unsafe IMFSample* m_pSampleOutput;
    unsafe IMFMediaBuffer* m_pOutputBuffer;
    unsafe IMFMediaBuffer* m_pInputBuffer;
}
