/*
 * Five layers are numbered 0 to 4 in declaration order, and MAX equals 5.
 */
namespace TracePrintGenerated
{
	public enum NNB_E_XML_LAYER
	{
		PARSER,
		MSGB,
		AUTH,
		DB,
		XMLB,
		MAX
	}
}
