namespace Melralix
{
	public enum TransferFailedReason
	{
		Unspecified = 0,
		UnableToTransferTo911 = 1 // this value corresponds to Sip reason code 4, so keep it that way
	}
}
