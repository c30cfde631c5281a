// Stand-in for a repository of the CitectSCADA project database: the library calls nothing on it.
namespace JaldeMex.SCADASystem.Stubs
{
	public class StubRepository : IRepository
	{
	}
}
