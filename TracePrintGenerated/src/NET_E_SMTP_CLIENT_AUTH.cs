/*
 * Five client authentication choices are numbered 0 to 4, and MAX equals 5.
 */
namespace TracePrintGenerated
{
	public enum NET_E_SMTP_CLIENT_AUTH
	{
		NONE,
		PLAIN,
		LOGIN,
		DIGEST_MD5,
		CRAM_MD5,
		MAX
	}
}
