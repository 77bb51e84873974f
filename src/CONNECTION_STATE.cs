/// <summary>
/// State of a server request: PENDING while it runs, then SUCCESS or FAILED.
/// </summary>
public enum CONNECTION_STATE {UNDEFINED, PENDING, SUCCESS, FAILED}
