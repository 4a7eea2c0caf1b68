namespace SourceModel
{
    /// <summary>
    /// A project of the source model; clones in a referenced project are not counted.
    /// </summary>
    public class SM_Project
    {
        public bool IsReferencedProject { get; set; }
    }
}
