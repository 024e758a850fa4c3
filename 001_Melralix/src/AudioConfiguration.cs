/// <summary>
/// Plain holder for four integer audio format values with no logic.
/// </summary>
public class AudioConfiguration
{
	public int channels;

	public int sampleRate;

	public int sampleFormat;

	public int alignment;
}
