namespace FishStructs
{
    /// <summary>
    /// The date_flag of an athletic rank request: 0 is the current board.
    /// </summary>
    public enum accountPhase
    {
        accountPhase_1voice = 0,
    }
}
