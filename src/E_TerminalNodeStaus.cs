/// <summary>
/// Three statuses: Ready (0, the default), Running and Finish.
/// </summary>
public enum E_TerminalNodeStaus
{
    k_TNS_Ready,
    k_TNS_Running,
    k_TNS_Finish,
}
