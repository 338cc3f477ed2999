namespace mud
{
    public enum MissionState
    {
        INVALID,
        LOADINGSTART,
        LOADING,
        LOADINGEND,
        START,
        UPDATE,
        COMPLETE,
        // The mission has finished loading and runs.
        Begin = START,
    }
}
