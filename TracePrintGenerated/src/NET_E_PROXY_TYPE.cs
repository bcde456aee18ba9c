/*
 * Four proxy types are numbered 0 to 3, and MAX equals 4.
 */
namespace TracePrintGenerated
{
	public enum NET_E_PROXY_TYPE
	{
		HTTP,
		HTTPS,
		FTP,
		SOCKS,
		MAX
	}
}
