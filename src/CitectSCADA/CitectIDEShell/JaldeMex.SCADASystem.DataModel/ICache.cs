namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Cache of values by key.
	/// </summary>
	public interface ICache<TValue>
	{
		#region Methods

		bool TryGet(string key, out TValue value);

		void Set(string key, TValue value);

		#endregion
	}
}
