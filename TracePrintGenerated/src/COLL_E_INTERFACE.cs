/*
 * Fourteen interface values are numbered 0 to 13, and MAX equals 14.
 */
namespace TracePrintGenerated {

public enum COLL_E_INTERFACE {
	SNMP,
	CTI,
	NM,
	PBX,
	PBX_SS,
	PBX_CP,
	PBX_CC,
	PBX_MS,
	PBX_LANG,
	PBX_LDAP,
	PBX_ONVIF,
	NSP_CTRL,
	PBX_SIP_PROV,
	PBX_SIP,
	MAX
}

}
