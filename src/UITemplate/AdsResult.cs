/*
 * Names how an ad ended: watched through, skipped or failed.
 */
namespace UITemplate
{
	public enum AdsResult
	{
		Finished,
		Skipped,
		Failed
	}
}
