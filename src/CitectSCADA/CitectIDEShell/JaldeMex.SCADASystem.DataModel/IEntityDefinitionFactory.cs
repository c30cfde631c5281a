namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Gives entity definitions by reference.
	/// </summary>
	public interface IEntityDefinitionFactory
	{
		#region Methods

		IEntityDefinition Create(string entityDefinitionRef);

		#endregion
	}
}
