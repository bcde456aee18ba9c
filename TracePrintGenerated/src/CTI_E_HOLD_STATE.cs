namespace TracePrintGenerated {

/// <summary>
/// HOLDED is 0 and ACTIVE is 1, so the zero default is HOLDED; MAX is 2.
/// </summary>
public enum CTI_E_HOLD_STATE {
	HOLDED,
	ACTIVE,
	MAX
}

}
