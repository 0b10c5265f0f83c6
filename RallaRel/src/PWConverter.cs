namespace RallaRel
{
    /// <summary>
    /// Held by Config; it converts nothing yet.
    /// </summary>
    internal class PWConverter
    {
    }
}
