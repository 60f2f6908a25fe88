namespace Memory4Fun.Model
{
    /// <summary>
    /// One face a card can show: a MemoryIcon, a letter or number, or a ColorInfo. IsUsed marks it
    /// as dealt in the current game.
    /// </summary>
    public class MemoryContentInfo
    {
        public MemoryContentInfo(object content)
        {
            Content = content;
        }

        public object Content { get; private set; }

        public bool IsUsed { get; set; }
    }
}
