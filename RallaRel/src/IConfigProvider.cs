namespace RallaRel
{
    /// <summary>
    /// Marks a class that provides the per-user settings.
    /// </summary>
    internal interface IConfigProvider
    {
    }
}
