/*
 * DEFAULT is -1, PHONE_NUMBER is 0 and URL is 1, so MAX equals 2.
 */
namespace TracePrintGenerated {

public enum CP_E_SCHEME {
	DEFAULT		= -1,
	PHONE_NUMBER	=	0,
	URL,
	MAX
}

}
