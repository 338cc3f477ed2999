/// <summary>
/// Two finish conditions; k_PFC_OR is 0 and so the default.
/// </summary>
public enum E_ParallelFinishCondition
{
    k_PFC_OR,
    k_PFC_AND,
}
