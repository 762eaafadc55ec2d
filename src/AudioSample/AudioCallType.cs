/*
 * Audio sample slots; MAX equals the count of real samples, two.
 */
namespace AudioSample{
	public enum AudioCallType
	{
		Sample_0,
        Sample_1,
		MAX
	}
}
