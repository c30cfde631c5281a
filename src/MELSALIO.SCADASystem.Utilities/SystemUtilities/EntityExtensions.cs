namespace JaldeMex.SCADASystem
{
    using System.Dynamic;

    /// <summary>
    /// Holds extensions for <see cref="IEntity"/>.
    /// </summary>
    public static class EntityExtensions
    {
        /// <summary>
        /// Gets the project name.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>The project name for the entity.</returns>
        public static string GetProjectName(this IEntity entity)
        {
            // Throws NullReferenceException when the entity has no project field or its value is
            // null.
            return entity[ScadaSystemConstants.ProjectColumnName].Value.ToString();
        }
    }
}
