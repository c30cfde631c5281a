using System;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Extra property of an <c>IField</c>; each field holds its own copy.
	/// </summary>
	public interface IFieldProperty : ICloneable
	{
	}
}
