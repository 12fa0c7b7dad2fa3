namespace FigureItOut
{
    /// <summary>
    /// What a lane gives to the player who passes its wall. Level draws one by its value, 0 to 4.
    /// </summary>
    public enum PowerUp
    {
        None,
        Life,
        Slow,
        Invisible,
        Fast
    }
}
