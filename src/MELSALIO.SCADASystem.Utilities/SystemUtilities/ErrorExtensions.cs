namespace JaldeMex.SCADASystem
{
    using System;

    /// <summary>
    /// Holds extensions for <see cref="IError"/>.
    /// </summary>
    public static class ErrorExtensions
    {
        /// <summary>
        /// Verifies that the result does not have any error information and throws otherwise.
        /// </summary>
        /// <param name="error">The result.</param>
        /// <exception cref="SCADASystemException">Exception containing the error information.</exception>
        public static void Check(this IError error)
        {
            // Only ErrorCode decides. Severity and Message are ignored, so NoError with a message
            // passes.
            if (error.ErrorCode != ErrorCode.NoError)
            {
                throw new SCADASystemException(error);
            }
        }

        /// <summary>
        /// Checks if the IError has an error code.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <returns>false if ErrorCode = NoError, otherwise true</returns>
        public static bool HasError(this IError error)
        {
            // Same test as Check, without throwing.
            return error.ErrorCode != ErrorCode.NoError;
        }
    }
}
