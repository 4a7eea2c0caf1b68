namespace SourceModel
{
    /// <summary>
    /// A namespace of the source model, held by one project.
    /// </summary>
    public class SM_Namespace
    {
        private SM_Project project;
        public SM_Namespace(SM_Project project)
        {
            this.project = project;
        }
        public SM_Project GetProject()
        {
            return project;
        }
    }
}
