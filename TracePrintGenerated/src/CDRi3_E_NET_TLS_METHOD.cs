/*
 * Seven TLS method values start with NEGOTIATE at 0, and MAX equals their count, 7.
 */
namespace TracePrintGenerated {

public enum CDRI3_E_NET_TLS_METHOD {
	NEGOTIATE,
	SSL_3,
	TLS_1_0,
	TLS_1_1,
	TLS_1_2,
	DTLS_1_0,
	DTLS_1_2,
	MAX
}

}
