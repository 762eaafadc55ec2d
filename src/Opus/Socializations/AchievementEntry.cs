namespace Opus.Socializations
{
    /// <summary>
    /// A tracked achievement with its display name, description and whether it is achieved.
    /// </summary>
    public class AchievementEntry
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Achieved { get; set; }
    }
}
