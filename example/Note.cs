namespace Jaltarix.Example
{
    /// <summary>
    /// The example's own entity, stored through Note.hbm.xml.
    /// </summary>
    public class Note
    {
        public virtual long Id { get; set; }

        public virtual string Text { get; set; }
    }
}
