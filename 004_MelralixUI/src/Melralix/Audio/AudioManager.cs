/*
 * Starts and stops the microphone and speaker in response to link events, tracking separately
 * whether recording and playback are requested and whether audio is enabled at all. The flags are
 * changed under one lock, and device start and stop work is pushed onto pool tasks that take the
 * same lock and act on whatever the flags say when they run. Playback packets from the engine go
 * straight to the current speaker, and captured packets go back to the link.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Melralix.Devices;

using Melralix.Video;

namespace Melralix.Audio
{
	public class AudioManager
	{
        public static MFMicrophoneManager CaptureManager = new MFMicrophoneManager();
        public static MFSpeakerManager PlaybackManager = new MFSpeakerManager();
        private static bool AudioPlaybackStarted = false;
        private static bool AudioRecordingStarted = false;
        private static bool _AudioEnabled = true;
        private static object AudioLock = new object();

        static Microphone AudioInput = null;
        static Speaker AudioOutput = null;
        static AudioManager()
        {
            AudioLink.StartAudioRecordingEvent += AudioLink_StartAudioRecordingEvent;
            AudioLink.StopAudioRecordingEvent += AudioLink_StopAudioRecordingEvent;
            AudioLink.StartAudioPlaybackEvent += AudioLink_StartAudioPlaybackEvent;
            AudioLink.StopAudioPlaybackEvent += AudioLink_StopAudioPlaybackEvent;
            Engine.AudioPlaybackPacket += AudioPlaybackPacket;
            // _AudioEnabled already starts true, so this assignment changes nothing and starts no
            // device.
            OnAudioEnabledChanged(true);
        }

        static private void AudioPlaybackPacket(IntPtr sharedPtr)
        {
            // Packets arriving before a speaker is selected are dropped.
            if (AudioOutput != null)
            {
                AudioOutput.ReceiveAudioPacket(sharedPtr);
            }
        }

        private static void OnAudioEnabledChanged(bool value)
        {
            AudioEnabled = value;
        }

        private static void AudioLink_StopAudioPlaybackEvent()
        {
            lock (AudioLock)
            {
                // Each start and stop handler acts only when its flag actually changes, so
                // repeated events for the same state are ignored.
                if (AudioPlaybackStarted == true)
                {
                    AudioPlaybackStarted = false;
                    Stop();
                }
            }
        }

        private static void AudioLink_StartAudioPlaybackEvent()
        {
            lock (AudioLock)
            {
                if (AudioPlaybackStarted == false)
                {
                    AudioPlaybackStarted = true;
                    Start();
                }
            }
        }

        private static void AudioLink_StopAudioRecordingEvent()
        {
            lock (AudioLock)
            {
                if (AudioRecordingStarted == true)
                {
                    AudioRecordingStarted = false;
                    Stop();
                }
            }
        }

        private static void AudioLink_StartAudioRecordingEvent()
        {
            lock (AudioLock)
            {
                if (AudioRecordingStarted == false)
                {
                    AudioRecordingStarted = true;
                    Start();
                }
            }
        }

        public static void SelectDevice(string microphoneID, string speakerID)
        {
            // An unknown or missing ID falls back to the first listed device; either result is
            // null when no device of that kind exists.
            Microphone newSelectedMicrophone = CaptureManager.Microphones.Where(x => x.DeviceID == microphoneID).FirstOrDefault();
            if (newSelectedMicrophone == null)
            {
                newSelectedMicrophone = CaptureManager.Microphones.FirstOrDefault();
            }

            Speaker newSelectedSpeaker = PlaybackManager.Speakers.Where(x => x.DeviceID == speakerID).FirstOrDefault();
            if (newSelectedSpeaker == null)
            {
                newSelectedSpeaker = PlaybackManager.Speakers.FirstOrDefault();
            }

            SelectDevice(newSelectedMicrophone, newSelectedSpeaker);
        }

        public static void SelectDevice(Microphone microphone, Speaker speaker)
        {
            lock (AudioLock)
            {
                if (AudioInput != microphone)
                {
                    if (AudioInput != null)
                    {
                        AudioInput.DeliverAudioPacket -= AudioInput_DeliverAudioPacket;
                        AudioInput.Stop();
                    }
                    AudioInput = microphone;
                    if (AudioInput != null)
                    {
                        AudioInput.DeliverAudioPacket += AudioInput_DeliverAudioPacket;
                    }
                }
                if (AudioOutput != speaker)
                {
                    if (AudioOutput != null)
                    {
                        AudioOutput.Stop();
                    }
                    AudioOutput = speaker;
                }
                Start();
            }
        }

        static void AudioInput_DeliverAudioPacket(IntPtr packet, int length)
        {
            AudioLink.SendAudioPacket(packet, length);
        }

        public static bool AudioEnabled
        {
            get
            {
                return _AudioEnabled;
            }
            set
            {
                // Only a real change triggers work; enabling starts whatever is requested,
                // disabling stops both devices.
                if (_AudioEnabled != value)
                {
                    _AudioEnabled = value;
                    if (AudioEnabled == true)
                    {
                        Start();
                    }
                    else
                    {
                        Stop();
                    }
                }
            }
        }

        static void Start()
        {
            // Runs after the caller releases the lock, so it starts only devices that are still
            // requested and enabled at that moment.
            Task.Factory.StartNew(() =>
            {
                lock (AudioLock)
                {
                    if (AudioEnabled == true)
                    {
                        if (AudioRecordingStarted == true && AudioInput != null)
                        {
                            AudioInput.Start();
                        }
                        if (AudioPlaybackStarted == true && AudioOutput != null)
                        {
                            AudioOutput.Start();
                        }
                    }
                }
            });
        }

        static void Stop()
        {
            Task.Factory.StartNew(() =>
            {
                lock (AudioLock)
                {
                    // A device is stopped when its own request is off or audio is disabled, so
                    // stopping recording leaves active playback running and the reverse.
                    if (AudioRecordingStarted != true || AudioEnabled != true)
                    {
                        if (AudioInput != null)
                        {
                            AudioInput.Stop();
                        }
                    }

                    if (AudioPlaybackStarted != true || AudioEnabled != true)
                    {
                        if (AudioOutput != null)
                        {
                            AudioOutput.Stop();
                        }
                    }
                }
            });
        }

        public static Microphone GetRecordingDevice()
        {
            // May be null when no microphone has been selected.
            return AudioInput;
        }

        public static void SetAudioPrivacy(bool privacyEnabled)
        {
            AudioLink.SetAudioPrivacy(privacyEnabled);
        }
    }
}
