/*
 * Checks that an error holding a code other than NoError throws SCADASystemException carrying that
 * same error, while a default-built error passes Check.
 */
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public class ErrorTests
	{
		[Fact]
		public void CheckThrowsOnlyForAnErrorCode()
		{
			var error = new CitectError(ErrorCode.ProjectNotInListOfProjects);
			var exception = Assert.Throws<SCADASystemException>(() => error.Check());
			Assert.Same(error, exception.Error);
			Assert.True(error.HasError());

			var noError = new CitectError();
			noError.Check();
			Assert.False(noError.HasError());
		}
	}
}
