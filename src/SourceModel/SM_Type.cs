namespace SourceModel
{
    /// <summary>
    /// A type of the source model, held by one namespace. It is a dictionary key in the clone
    /// detector, so it keeps reference equality.
    /// </summary>
    public class SM_Type
    {
        private SM_Namespace nameSpace;
        public SM_Type(string name, SM_Namespace nameSpace)
        {
            this.Name = name;
            this.nameSpace = nameSpace;
        }
        public string Name { get; private set; }
        public SM_Namespace GetNamespace()
        {
            return nameSpace;
        }
    }
}
