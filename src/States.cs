namespace winbootldr
{
    /// <summary>
    /// State of the form; it only ever holds Idle.
    /// </summary>
    public enum States
    {
        Idle
    }
}
