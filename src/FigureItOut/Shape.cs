namespace FigureItOut
{
    /// <summary>
    /// The player's and the figures' shapes. The names are also sprite, sound and input button
    /// names; NoPass is the figure that no shape passes.
    /// </summary>
    public enum Shape
    {
        Square,
        Circle,
        Triangle,
        NoPass
    }
}
